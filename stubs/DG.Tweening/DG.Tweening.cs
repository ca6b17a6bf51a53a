// Stand-in for the DOTween library (DG.Tweening): two scripts import the namespace and use nothing from it.
namespace DG.Tweening
{
}
