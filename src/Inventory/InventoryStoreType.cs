/*
 * Three inventory stores: Food, Toolbox and Laboratory, with Food as default.
 */
namespace Inventory
{
    public enum InventoryStoreType
    {
        Food,
        Toolbox,
        Laboratory
    }
}
