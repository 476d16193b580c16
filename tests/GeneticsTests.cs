/*
 * Tests the genetics model without a scene: genomes are built from allele assets made with
 * Make.Asset, bred through Gametogenesis and Fertilization, expressed through the phenotype
 * builders, and checked by an order requirement on a bunny that holds a given genome. NewGenome
 * gives every gene two fresh allele instances unless a test passes that gene in. Because all
 * alleles are distinct objects, the reference and membership assertions can tell which allele
 * ended up where. The class shares the Engine collection with the scene tests, and xUnit does not
 * run tests of one collection in parallel.
 */
using System;
using Bunnies;
using Bunnies.SubControllers;
using Bunnies.Visuals.BodyParts.Ears;
using Bunnies.Visuals.BodyParts.Reacts;
using Genetics.Architecture;
using Genetics.Diversity.BoolGene;
using Genetics.Diversity.ColorGene;
using Genetics.Diversity.EarsShapeGene;
using Genetics.Diversity.FaceShapeGene;
using Genetics.Diversity.HeadShapeGene;
using Genetics.Diversity.TextureGene;
using Genetics.Diversity.ValueGene;
using Genetics.Diversity.Vector2Gene;
using Genetics.PhenotypeBuilders;
using Genetics.Reproduction;
using Host;
using Orders.Requirements.Types;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class GeneticsTests
    {
        /// <summary>
        /// The lop flag is set on the ears pack inside the allele, separately from the allele's
        /// type; Make.Asset takes name and value pairs after its first argument.
        /// </summary>
        private static EarsShapeAllele Ears(EarsShapeAlleleType type, bool isLop) =>
            Make.Asset<EarsShapeAllele>("", "type", type, "bunnyEarsPack", Make.Asset<BunnyEarsPack>("", "isLop", isLop));

        /// <summary>
        /// A genome of fresh alleles; the ears gene and the first texture layer's genes may be given.
        /// </summary>
        private static Genome NewGenome(EarsShapeGene earsShapeGene = null, ColorGene colorGene = null, ValueGene colorControlGene = null,
            BoolGene textureIncrementGene = null, TextureGene texture1Gene = null, ValueGene zoomGene = null, ValueGene rotationGene = null,
            Vector2Gene offsetGene = null, HeadShapeGene headShapeGene = null, FaceShapeGene faceShapeGene = null)
        {
            // Each local factory makes a gene from two new alleles, so no two genes or sides share
            // an instance.
            ColorGene NewColor() => new(Make.Asset<ColorAllele>(""), Make.Asset<ColorAllele>(""));
            ValueGene NewValue() => new(Make.Asset<ValueAllele>(""), Make.Asset<ValueAllele>(""));
            TextureGene NewTexture() => new(Make.Asset<TextureAllele>(""), Make.Asset<TextureAllele>(""));
            Vector2Gene NewOffset() => new(Make.Asset<Vector2Allele>(""), Make.Asset<Vector2Allele>(""));

            Genome genome = ScriptableObject.CreateInstance<Genome>();
            // Init's arguments are positional: the optional genes fill the colour, colour control,
            // texture increment, first texture, first zoom, first rotation, first offset, ears,
            // head and face places, and the second texture layer's genes are always fresh. The
            // default ears pair a long and a small allele, neither of them lop.
            genome.Init(colorGene ?? NewColor(), colorControlGene ?? NewValue(),
                textureIncrementGene ?? new BoolGene(Make.Asset<BoolAllele>(""), Make.Asset<BoolAllele>("")),
                texture1Gene ?? NewTexture(), NewTexture(), NewColor(), NewColor(), NewValue(), NewValue(),
                zoomGene ?? NewValue(), NewValue(), rotationGene ?? NewValue(), NewValue(), offsetGene ?? NewOffset(), NewOffset(),
                earsShapeGene ?? new EarsShapeGene(Ears(EarsShapeAlleleType.Long, false), Ears(EarsShapeAlleleType.Small, false)),
                headShapeGene ?? new HeadShapeGene(Make.Asset<HeadShapeAllele>(""), Make.Asset<HeadShapeAllele>("")),
                faceShapeGene ?? new FaceShapeGene(Make.Asset<FaceShapeAllele>(""), Make.Asset<FaceShapeAllele>("")));
            return genome;
        }

        /// <summary>
        /// The child's left allele must be one of the mother's two and its right allele one of the
        /// father's two; the alleles are told apart by default object equality.
        /// </summary>
        private static void AssertOneAlleleFromEach<T>(Genome child, Genome mother, Genome father, Func<Genome, AllelesPair<T>> gene) where T : Allele
        {
            Assert.Contains(gene(child).LeftAllele, new[] { gene(mother).LeftAllele, gene(mother).RightAllele });
            Assert.Contains(gene(child).RightAllele, new[] { gene(father).LeftAllele, gene(father).RightAllele });
        }

        [Fact]
        public void BreedingGivesEveryGeneOneAlleleFromEachParent()
        {
            Genome mother = NewGenome(), father = NewGenome();

            // Ten rounds give the gamete allele choices several chances to vary, so a misplaced
            // allele is more likely to show.
            for (int i = 0; i < 10; i++)
            {
                // As BunnyReproductionController.DoReproduction makes each baby.
                Genome child = Fertilization.Fertilize(Gametogenesis.GenerateGamete(mother), Gametogenesis.GenerateGamete(father));

                AssertOneAlleleFromEach(child, mother, father, g => g.ColorGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.ColorControlGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.TextureIncrementGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1Gene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2Gene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1ColorGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2ColorGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1ColorControlGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2ColorControlGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1ZoomGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2ZoomGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1RotationGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2RotationGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture1OffsetGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.Texture2OffsetGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.EarsShapeGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.HeadShapeGene.AllelesPair);
                AssertOneAlleleFromEach(child, mother, father, g => g.FaceShapeGene.AllelesPair);
            }
        }

        [Fact]
        public void ExpressionGivesTheLookOfTheDominantAndBlendedAlleles()
        {
            // Distinct textures, sprites and face packs let Assert.Same tell which allele was
            // expressed.
            Texture2D textureA = new Texture2D(1, 1), textureB = new Texture2D(1, 1);
            Sprite headA = Sprite.Blank("headA"), headC = Sprite.Blank("headC");
            BunnyFacesPack facesB = Make.Asset<BunnyFacesPack>(""), facesC = Make.Asset<BunnyFacesPack>("");
            EarsShapeAllele lop = Ears(EarsShapeAlleleType.Lop, true);

            // Each gene pairs two alleles with different values, so the expected result shows
            // whether it takes one allele or averages both.
            Genome genome = NewGenome(
                new EarsShapeGene(Ears(EarsShapeAlleleType.Long, false), lop),
                new ColorGene(Make.Asset<ColorAllele>("", "color", new Color(1f, 0f, 0f)), Make.Asset<ColorAllele>("", "color", new Color(0f, 0f, 1f))),
                new ValueGene(Make.Asset<ValueAllele>("", "value", 1f), Make.Asset<ValueAllele>("", "value", 0.5f)),
                new BoolGene(Make.Asset<BoolAllele>("", "value", true), Make.Asset<BoolAllele>("", "value", false)),
                new TextureGene(Make.Asset<TextureAllele>("", "type", TextureAlleleType.B, "texture", textureB), Make.Asset<TextureAllele>("", "type", TextureAlleleType.A, "texture", textureA)),
                new ValueGene(Make.Asset<ValueAllele>("", "value", 1f), Make.Asset<ValueAllele>("", "value", 2f)),
                new ValueGene(Make.Asset<ValueAllele>("", "value", 10f), Make.Asset<ValueAllele>("", "value", 30f)),
                new Vector2Gene(Make.Asset<Vector2Allele>("", "value", Vector2.zero), Make.Asset<Vector2Allele>("", "value", new Vector2(2f, 4f))),
                new HeadShapeGene(Make.Asset<HeadShapeAllele>("", "type", HeadShapeAlleleType.A, "sprite", headA), Make.Asset<HeadShapeAllele>("", "type", HeadShapeAlleleType.C, "sprite", headC)),
                new FaceShapeGene(Make.Asset<FaceShapeAllele>("", "type", FaceShapeAlleleType.C, "bunnyFacesPack", facesC), Make.Asset<FaceShapeAllele>("", "type", FaceShapeAlleleType.B, "bunnyFacesPack", facesB)));

            GenomeExpressionData expression = genome.ExpressionData;

            // Red and blue blend to purple, then the 0.75 mean colour control darkens it.
            Assert.Equal(new Color(0.375f, 0f, 0.375f, 1f), ColorPhenotypeBuilder.GetColor(expression.Color, expression.ColorControl));
            // With one true and one false increment allele, a single texture layer is expressed.
            Assert.Equal(1, TextureIncrementPhenotypeBuilder.GetNumberOfTextures(expression));
            // Type A, the right allele, is expressed over type B on the left.
            Assert.Same(textureA, TextureTypePhenotypeBuilder.GetTexture(expression.Texture1));
            // Zoom averages its two alleles: (1 + 2) / 2 = 1.5.
            Assert.Equal(1.5f, TextureZoomPhenotypeBuilder.GetZoom(expression.Texture1Zoom));
            // Rotation averages too: (10 + 30) / 2 = 20.
            Assert.Equal(20f, TextureRotationPhenotypeBuilder.GetRotation(expression.Texture1Rotation));
            // Each component is averaged: x (0 + 2) / 2 = 1, y (0 + 4) / 2 = 2.
            Assert.Equal(new Vector2(1f, 2f), TextureOffsetPhenotypeBuilder.GetOffset(expression.Texture1Offset));
            // The lop allele's ears pack wins over the long, non-lop one.
            Assert.Same(lop.BunnyEarsPack, EarsShapePhenotypeBuilder.GetBunnyEarsPack(expression.EarsShape));
            // Head A, on the left, is expressed over head C on the right.
            Assert.Same(headA, HeadShapePhenotypeBuilder.GetSprite(expression.HeadShape));
            // Face B, on the right, is expressed over face C on the left.
            Assert.Same(facesB, FaceShapePhenotypeBuilder.GetBunnyFacesPack(expression.FaceShape));
        }

        [Fact]
        public void LopEaredRequirementPassesOnlyALopEaredBunny()
        {
            // Builds a bunny whose ears gene holds the same allele on both sides, so its expressed
            // ears can only be that allele's.
            BunnyController Bunny(EarsShapeAllele allele)
            {
                // Inactive, so Awake does not build the sub-controllers that need a whole prefab.
                GameObject gameObject = new GameObject("bunny");
                gameObject.SetActive(false);
                BunnyController bunny = gameObject.AddComponent<BunnyController>();
                BunnyGeneticsController geneticsController = new BunnyGeneticsController(bunny);
                // The genetics controller is assigned to the property by reflection, because the
                // inactive object never builds its sub-controllers.
                typeof(BunnyController).GetProperty(nameof(BunnyController.BunnyGeneticsController)).SetValue(bunny, geneticsController);
                geneticsController.SetGenome(NewGenome(new EarsShapeGene(allele, allele)));
                return bunny;
            }

            LopEaredOrderRequirement requirement = new LopEaredOrderRequirement();

            // The requirement passes the lop-eared bunny and refuses the long-eared one.
            Assert.True(requirement.CheckRequirement(Bunny(Ears(EarsShapeAlleleType.Lop, true))));
            Assert.False(requirement.CheckRequirement(Bunny(Ears(EarsShapeAlleleType.Long, false))));
        }
    }
}
