// Stand-in for the outside package DOTween (DG.Tweening.Plugins.Options), a plain stand-in. The game's
// scripts import this namespace (Shop/ShopItemController.cs) but name none of its types; FloatOptions is
// the options kind of DOTween's float tweens, which this stand-in's tweens do not need.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
