// Stand-in for DOTween (DG.Tweening): only using directives name it, so the namespace is empty.
namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}
