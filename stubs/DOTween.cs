// Stand-in for DOTween's namespace: only a using line names it.
namespace DG.Tweening { }
