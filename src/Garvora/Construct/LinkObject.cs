/*
 * Ties a pooled model to a target transform and fades it in and out. Awake finds the first child
 * whose name starts with "link_" and uses it as the bone, caches that bone's pose, takes the
 * renderer's materials and takes manual control of the Animator. Update advances the Animator by
 * hand, with a negative scale for reverse playback, and eases alpha towards its target. LateUpdate
 * copies the target's world position, rotation and scale onto the bone. OnSpawned starts a
 * fade-in, and DoDestroy starts a fade-out that ends with PersonManager despawning the object.
 */
using UnityEngine;
using System;
using PelviRio;
using Garvora.Construct;

namespace Garvora.Construct
{
	public class LinkObject : MonoBehaviour 
	{
		public Transform TransLinkTarget;
		private Transform _linkBone;
		private Animator _animator;

		private float _alphaCurrent = 0f;
		private float _alphaTarget = 0f;
		private Material[] mats;
		private bool _isDestroying;

		public bool IsExternalGameObject = false;

		public void SetLinkTarget(Transform transTarget)
		{
			TransLinkTarget = transTarget;
		}

		/// <summary>
		/// Without isImmediate only the target changes, and Update then fades towards it.
		/// </summary>
		public void SetAlpha(float pAlpha, bool isImmediate)
		{
			_alphaTarget = pAlpha;

			if(isImmediate == true)
			{
				_alphaCurrent = _alphaTarget;
				UpdateRenderer();
			}	
		}

		public void DoDestroy(bool isImmediate)
		{
			// An immediate call made while a fade-out is still running snaps alpha and despawns at
			// once instead of waiting for the fade.
			if (isImmediate && _isDestroying && _alphaCurrent != _alphaTarget) 
			{
				_alphaCurrent = _alphaTarget;
				PersonManager.Instance.DespawnLinkObject(this);
			}

			if(_isDestroying)
			{
				return;
			}
			
			_isDestroying = true;
			_alphaTarget = 0f;

			if(isImmediate == true)
			{
				_alphaCurrent = _alphaTarget;
			}

			// If alpha is already 0 (immediate, or never faded in), despawn now; otherwise Update
			// despawns when the fade reaches 0.
			if(_alphaCurrent == _alphaTarget)
			{
				PersonManager.Instance.DespawnLinkObject(this);
			}
		}

		private float _animationScale = 1f;
		public void PlayAnimation(string name)
		{
			if(_animator == null)
			{
				return;
			}

			// Only names registered in the AnimationDataMono are played. Any other name falls back
			// to "idle" from its start and leaves _animationScale unchanged.
			if(_animator.GetAnimationData(name) != null)
			{
				_animator.Play(name, 0, 0f);
				_animationScale = 1f;
			}
			else
			{
				_animator.Play("idle", 0, 0f);
			}
		}

		public void PlayReverseAnimation(string name)
		{
			if(_animator.GetAnimationData(name) != null)
			{
				// Starts at normalized time 1 and sets a scale of -1, so the manual Update steps
				// the Animator backwards.
				_animator.Play(name, 0, 1f);
				_animationScale = -1f;
			}
			else
			{
				_animator.Play("idle", 0, 0f);
			}
		}

		private void Awake()
		{
			//查找骨骼
			for(int i = 0; i < transform.childCount; i++)
			{
				Transform childTransform = transform.GetChild (i);
				if (childTransform.gameObject.name.StartsWith ("link_")) 
				{
					_linkBone = childTransform;
					break;
				}
			}

			//材质
			Renderer rendererTemp = GetComponentInChildren<Renderer>();
			mats = rendererTemp.materials;

			_animator = GetComponentInChildren<Animator>();
			// Disabled so the Animator advances only through the manual Update call, which allows
			// a negative time step.
			_animator.enabled = false;

			if(_linkBone != null)
			{
				// This pose is restored in OnDespawned for external objects.
				_localPositionSave = _linkBone.transform.localPosition;
				_localEulerAngleSave = _linkBone.transform.localEulerAngles;
				_localScaleSave = _linkBone.transform.localScale;
			}
		}

		private void Update () 
		{
			_animator.Update(Time.deltaTime * _animationScale);

			//角色显出、隐藏
			if(_alphaCurrent != _alphaTarget)
			{
				// With a factor of 4*dt (current 0, target 1, dt 0.02) the first frame gives 0.08.
				// Lerp alone only approaches the target, so the 0.01 snap below is what ends the
				// fade.
				_alphaCurrent = Mathf.Lerp(_alphaCurrent, _alphaTarget, 4f * Time.deltaTime);
				if(Mathf.Abs(_alphaCurrent - _alphaTarget) <= 0.01f)
				{
					_alphaCurrent = _alphaTarget;
				}

				UpdateRenderer();
				if(_isDestroying && _alphaCurrent == 0f)
				{
					PersonManager.Instance.DespawnLinkObject(this);
				}
			}
		}

		private void LateUpdate()
		{
			if(TransLinkTarget != null && _linkBone != null)
			{
				_linkBone.transform.position = TransLinkTarget.position;
				_linkBone.transform.eulerAngles = TransLinkTarget.eulerAngles;

				Vector3 localScaleTemp = _linkBone.transform.localScale;
				// Dividing out the bone's current world scale gives it the target's world scale
				// whatever its parent scale is. For example, local 1, lossy 2 and target lossy 4
				// give local 2. This is skipped when any axis is zero, to avoid dividing by zero.
				if (_linkBone.lossyScale.x != 0f && _linkBone.lossyScale.y != 0f && _linkBone.lossyScale.z != 0f) 
				{
					localScaleTemp.x = localScaleTemp.x * TransLinkTarget.lossyScale.x / _linkBone.lossyScale.x;
					localScaleTemp.y = localScaleTemp.y * TransLinkTarget.lossyScale.y / _linkBone.lossyScale.y;
					localScaleTemp.z = localScaleTemp.z * TransLinkTarget.lossyScale.z / _linkBone.lossyScale.z;
					_linkBone.transform.localScale = localScaleTemp;
				}

			}
		}

		private Vector3 _localPositionSave;
		private Vector3 _localEulerAngleSave;
		private Vector3 _localScaleSave;

		public void OnSpawned()
		{
			// Each spawn starts fully transparent and fades to 1. The external flag is cleared, so
			// it must be set again after spawning.
			_isDestroying = false;
			_alphaCurrent = 0f;
			_alphaTarget = 1f;
			UpdateRenderer();

			IsExternalGameObject = false;
		}

		public void OnDespawned()
		{
			TransLinkTarget = null;

			// Only external objects get the cached bone pose back and their Animator re-enabled.
			if (IsExternalGameObject) 
			{
				_linkBone.transform.localPosition = _localPositionSave;
				_linkBone.transform.localEulerAngles = _localEulerAngleSave;
				_linkBone.transform.localScale = _localScaleSave;

				_animator.enabled = true;
			}
		}

		private void UpdateRenderer()
		{
			if(mats == null)
			{
				return;
			}

			for(int i = 0; i < mats.Length; i++)
			{
				// Renderer.materials returns per-renderer instances, so this alpha affects only
				// this object's copies.
				mats[i].SetFloat("_Alpha", _alphaCurrent);
			}
		}

		public void FastUpdateAlpha()
		{
			_alphaCurrent = _alphaTarget;
			UpdateRenderer ();
		}

	}

}
