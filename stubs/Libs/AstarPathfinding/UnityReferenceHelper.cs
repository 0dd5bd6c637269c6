// Stand-in for the A* Pathfinding Project's UnityReferenceHelper, with this game's SetGUID and sIsCheckDuplicateEnabled.
using UnityEngine;

namespace Pathfinding
{
	// Gives its GameObject a guid that stays with it. On Awake an empty guid gets a new one, and so does
	// a guid that another helper already holds, unless the duplicate check is switched off.
	public class UnityReferenceHelper : MonoBehaviour
	{
		public static bool sIsCheckDuplicateEnabled = true;

		[SerializeField]
		private string guid;

		public string GetGUID()
		{
			return guid;
		}

		public void SetGUID(string guid)
		{
			this.guid = guid;
		}

		private void Awake()
		{
			if (string.IsNullOrEmpty(guid))
			{
				guid = System.Guid.NewGuid().ToString();
				return;
			}
			if (!sIsCheckDuplicateEnabled)
				return;
			foreach (UnityReferenceHelper other in FindObjectsOfType<UnityReferenceHelper>())
			{
				if (other != this && other.guid == guid)
				{
					guid = System.Guid.NewGuid().ToString();
					return;
				}
			}
		}
	}
}
