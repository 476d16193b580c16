using Bunnies.Visuals.BodyParts;
using Bunnies.Visuals.BodyParts.Reacts;
using Managers;
using UnityEngine;

namespace Bunnies.Data
{
    /// <summary>
    /// Controller that holds all the bunny data and provides access to transform it into BunnyDatas
    /// </summary>
    public class BunnyDataController
    {
        /// <summary>
        /// Only ever handed out as copies, so callers cannot change the stored data.
        /// </summary>
        private readonly BunnyData bunnyData;

        public int Id => bunnyData.id;
        public string Name => bunnyData.name;

        public string Description => $"{Name} ({Id})";

        public BunnyDataController(BunnyData bunnyData)
        {
            this.bunnyData = bunnyData;
        }

        /// <summary>
        /// Copy constructor: id and visuals are new objects, the face and ear packs are shared.
        /// </summary>
        public BunnyData GetBunnyDataCopy()
        {
            return new(bunnyData);
        }
    }
}
