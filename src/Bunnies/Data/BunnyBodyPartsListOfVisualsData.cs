/*
 * Specializes the generic eight-part body-part list for visuals data. It adds a Json.NET
 * constructor with one parameter per part and two copy constructors, and all of them hand their
 * arguments straight to the base class.
 */
using Bunnies.Visuals.BodyParts;
using Newtonsoft.Json;

namespace Bunnies.Data
{
    /// <summary>
    /// List of the visuals of a bunny's body part
    /// </summary>
    public class BunnyBodyPartsListOfVisualsData : BunnyBodyPartsList<BunnyBodyPartVisualsData>
    {
        /// <summary>
        /// Json.NET binds each JSON member to the constructor parameter with the matching name, so
        /// renaming a parameter stops that part from loading.
        /// </summary>
        [JsonConstructor]
        public BunnyBodyPartsListOfVisualsData(BunnyBodyPartVisualsData leftEar, BunnyBodyPartVisualsData rightEar, BunnyBodyPartVisualsData head, BunnyBodyPartVisualsData body,
                                               BunnyBodyPartVisualsData leftFrontLeg, BunnyBodyPartVisualsData rightFrontLeg, BunnyBodyPartVisualsData backLeg, BunnyBodyPartVisualsData tail)
                                               : base(leftEar, rightEar, head, body, leftFrontLeg, rightFrontLeg, backLeg, tail) { }
        public BunnyBodyPartsListOfVisualsData(BunnyBodyPartsList<BunnyBodyPartVisualsData> bunnyBodyPartsListOfVisualsData) : base(bunnyBodyPartsListOfVisualsData) { }
        /// <summary>
        /// An argument of this exact type picks this overload; it behaves the same as the one
        /// above.
        /// </summary>
        public BunnyBodyPartsListOfVisualsData(BunnyBodyPartsListOfVisualsData bunnyBodyPartsListOfVisualsData) : base(bunnyBodyPartsListOfVisualsData) { }
    }
}
