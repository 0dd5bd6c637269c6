/*
 * Keeps a per-object table of animation entries (name, duration, loop flag), filled from the
 * serialized list on Awake and extended by AddAnimationData. The Animator extension looks up the
 * AnimationDataMono on the same GameObject and returns null when either that component or the
 * requested name is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Garvora.Construct
{
	public static class AnimationDataMonoExtension
	{
		public static AnimationData GetAnimationData(this Animator animtor, string animationName)
		{
			AnimationDataMono animationDataMono = animtor.GetComponent<AnimationDataMono> ();
			if (animationDataMono == null) 
			{
				return null;
			}

			return animationDataMono.GetAnimationData (animationName);
		}
	}

	public class AnimationDataMono : MonoBehaviour 
	{
		public List<AnimationData> dataList;
		private Dictionary<string, AnimationData> _animationDataDict = new Dictionary<string, AnimationData>();
		private static AnimationData EmptyData = new AnimationData();

		private void Awake () 
		{
			for(int i = 0; i < dataList.Count; i++)
			{
				// A later entry with the same name overwrites the earlier one in the lookup.
				// Unlike AddAnimationData, this loop needs dataList to be non-null.
				_animationDataDict[dataList[i].AnimationName] = dataList[i];
			}
		}

		public AnimationData GetAnimationData(string animationName)
		{
			if(_animationDataDict.ContainsKey(animationName))
			{
				return _animationDataDict[animationName];
			}

			return null;
		}

		public void AddAnimationData(AnimationData data)
		{
			if(dataList == null)
			{
				dataList = new List<AnimationData>();
			}

			dataList.Add(data);
			_animationDataDict[data.AnimationName] = data;
		}
	}
		
	[Serializable]
	public class AnimationData
	{
		public AnimationData()
		{
			
		}

		public string AnimationName;
		public float Duration;
		public bool IsLoop;
	}
}
