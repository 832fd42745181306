// Stand-in for the DOTween plugin (see README): the namespace only, as the scripts import it and call nothing.
namespace DG.Tweening {
}
