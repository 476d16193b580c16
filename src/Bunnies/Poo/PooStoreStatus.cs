/*
 * Three poo store states, declared in order from Ok through Discomfort to Occlusion.
 */
namespace Bunnies.Poo
{
    public enum PooStoreStatus { Ok, Discomfort, Occlusion }
}
