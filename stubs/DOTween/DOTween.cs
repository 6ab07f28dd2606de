// Stand-in for the DOTween tween library: the scripts import its namespace and use no member of it.
namespace DG.Tweening { }
