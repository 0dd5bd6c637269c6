// Stand-in for Digital Ruby's lightning bolt asset (namespace DigitalRubyShared); the game imports the
// namespace and uses none of it, so only its script component is named.
using UnityEngine;

namespace DigitalRubyShared
{
	public class LightningBoltScript : MonoBehaviour
	{
	}
}
