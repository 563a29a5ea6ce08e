// Stand-in for DOTween: the scripts import its namespace and use nothing in it. A namespace
// exists only with a type in it, so it holds the package's main class, empty.
namespace DG.Tweening {

	public static class DOTween {
	}
}
