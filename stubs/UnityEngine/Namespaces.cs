// Stand-in for namespaces the game's scripts import but barely use (UnityEngine.UI,
// UnityEngine.SocialPlatforms, VacuumShaders.LittlePlanet): each holds one plain type so that the
// import resolves. VacuumShaders.CurvedWorld's controller holds the two bend values the game sets.
namespace UnityEngine.UI
{
	/// <summary>
	/// Empty here; Unity's Graphic is abstract.
	/// </summary>
	public class Graphic : UnityEngine.MonoBehaviour
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class Local
	{
	}
}

namespace VacuumShaders.LittlePlanet
{
	public class LittlePlanet_Controller : UnityEngine.MonoBehaviour
	{
	}
}

namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_Controller : UnityEngine.MonoBehaviour
	{
		public float _V_CW_Bend_Size;
		public float _V_CW_Bias_Size;
	}
}
