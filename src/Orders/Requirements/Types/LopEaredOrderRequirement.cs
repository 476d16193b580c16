/*
 * Order requirement on ear shape: it derives the lop flag from the bunny's ear gene expression and
 * compares it with isLopEared, which defaults to true. To apply the requirement, it draws two
 * random ear alleles from the genetic assets until the resulting gene gives the wanted shape, then
 * puts that gene on the bunny's genome.
 */
using Bunnies;
using Genetics.Diversity.EarsShapeGene;
using Genetics.PhenotypeBuilders;
using Managers;
using System;
using Tools;
using UnityEngine;

namespace Orders.Requirements.Types
{
    [Serializable]
    public class LopEaredOrderRequirement : IOrderRequirement
    {
        [SerializeField] private bool isLopEared = true;

        public bool CheckRequirement(BunnyController bunnyController)
        {
            return EarsShapePhenotypeBuilder.GetBunnyEarsPack(bunnyController.BunnyGeneticsController.Genome.EarsShapeGene.GetExpressionData()).IsLop == isLopEared;
        }
        
        public string GetChecklistString()
        {
            return isLopEared ? AssetsManager.OrderCriteriaStringsDictionary["lop_eared"] : AssetsManager.OrderCriteriaStringsDictionary["straight_eared"];
        }

        public void ApplyRequirementToBunny(BunnyController bunnyController)
        {
            EarsShapeGene earsShapeGene;
            // The loop ends only when a drawn allele pair yields the wanted shape, so the allele
            // set must contain at least one such pair.
            do
            {
                EarsShapeAllele earsShapeAllele1 = DictionaryHelpers.GetRandomValue<string, EarsShapeAllele>(AssetsManager.GeneticAssets.EarsShapeAlleles);
                EarsShapeAllele earsShapeAllele2 = DictionaryHelpers.GetRandomValue<string, EarsShapeAllele>(AssetsManager.GeneticAssets.EarsShapeAlleles);
                earsShapeGene = new EarsShapeGene(earsShapeAllele1, earsShapeAllele2);
            } while (EarsShapePhenotypeBuilder.GetBunnyEarsPack(earsShapeGene.GetExpressionData()).IsLop != isLopEared);

            bunnyController.BunnyGeneticsController.Genome.SetEarsShapeGene(earsShapeGene);
        }
    }
}
