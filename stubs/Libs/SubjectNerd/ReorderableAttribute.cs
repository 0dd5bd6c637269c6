// Stand-in for SubjectNerd.Utilities' ReorderableAttribute (an inspector list drawer).
using UnityEngine;

namespace SubjectNerd.Utilities
{
	public class ReorderableAttribute : PropertyAttribute
	{
	}
}
