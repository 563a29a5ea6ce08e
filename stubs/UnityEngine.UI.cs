// Stand-in for Unity's UI package: scroll parts that are only switched on and off.
namespace UnityEngine.UI {

	public class ScrollRect : Behaviour {
	}

	public class Scrollbar : Behaviour {
	}
}
