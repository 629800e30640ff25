// Placeholder for DOTween (DG.Tweening): the game's scripts import the namespace and call nothing in it.
namespace DG.Tweening
{
    /// <summary>
    /// Empty here, unlike DOTween's class, which holds its static setup and control methods.
    /// </summary>
    public static class DOTween { }
}
