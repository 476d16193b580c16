/*
 * Order asset holding a bunny flag, a requirement list, an item prefab and a reward, plus a
 * preview sprite generated at runtime. Bunny orders render a bunny built from the requirements,
 * and other orders render the item prefab. SetPreviewSprite is a coroutine that note controllers
 * yield on, so concurrent callers share one generation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Orders.Reward;
using Orders.Requirements;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Orders
{
    [CreateAssetMenu(fileName = "NewOrder", menuName = "Order")]
    public class Order : SerializedScriptableObject
    {
        [SerializeField]
        private bool isBunnyOrder = true;
        
        [SerializeField]
        private List<IOrderRequirement> orderRequirements = new List<IOrderRequirement>();

        [SerializeField]
        private GameObject orderItem;

        [SerializeField]
        private OrderReward orderReward;

        public bool IsBunnyOrder => isBunnyOrder;
        /// <summary>
        /// Wraps the list in a new read-only view on each access, so callers can't add or remove
        /// requirements.
        /// </summary>
        public IReadOnlyList<IOrderRequirement> OrderRequirements => orderRequirements.AsReadOnly();
        public OrderReward OrderReward => orderReward;
        public Sprite PreviewSprite { get; private set; }

        [NonSerialized]
        private bool isLoadingPreviewSprite;
        public IEnumerator SetPreviewSprite()
        {
            // The flag is never cleared, so each order renders its preview at most once; a later
            // caller waits until PreviewSprite is set.
            if (!isLoadingPreviewSprite)
            {
                isLoadingPreviewSprite = true;
                
                var orderNoteSpriteGenerator = isBunnyOrder 
                    ? new OrderNoteSpriteGenerator(orderRequirements) 
                    : new OrderNoteSpriteGenerator(orderItem);
                yield return orderNoteSpriteGenerator.DoSpriteGeneration();
                PreviewSprite = orderNoteSpriteGenerator.Sprite;    
            }
            else
            {
                // Waiting callers resume on the first frame after the generating caller assigns
                // PreviewSprite.
                while (PreviewSprite == null)
                    yield return null;
            }
        }
    }
}
