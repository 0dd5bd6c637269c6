/*
 * Plays a click pop animation on a facility by parenting it under a clone of the template, which
 * carries the tweeners. DoTween saves the facility's transform, moves the clone to the facility's
 * pop position and starts every tweener. On finish, the saved transform is restored and the
 * callback receives this instance.
 */
using System;
using ugui.Init;
using UnityEngine;

namespace Garvora.Construct {
    internal class ClickPopTween {
        public GameObject Template;
        private GameObject _tweenScaleGo;
        private Action<ClickPopTween> _onFinish;
        private Facility _currentFacility;
        public ClickPopTween(GameObject template, Action<ClickPopTween> p_onFinish) {
            Template = template;
            _tweenScaleGo = GameObject.Instantiate(Template);
            _tweenScaleGo.transform.SetParent(Template.transform.parent);
            _tweenScaleGo.transform.localScale = Vector3.one;
            _onFinish = p_onFinish;
        }

        public Facility FacilityInUse {
            get {
                return _currentFacility;
            }
        }

        public void DoTween(Facility facility) {
            _currentFacility = facility;
            _currentFacility.SaveTransformData();
            _tweenScaleGo.transform.position = _currentFacility.FindClickPopPos();
            // Parenting the facility under the clone makes it follow the clone's scale and
            // position tweens.
            _currentFacility.transform.SetParent(_tweenScaleGo.transform);
            RePop();
        }

        public void RePop() {
            var regisTweens = _tweenScaleGo.GetComponents<UITweener>();
            for (int i = 0; i < regisTweens.Length; i++) {
                if (regisTweens[i] is TweenPosition) {
                    var twp = regisTweens[i] as TweenPosition;
                    // Keeps the tween's offset but starts from the clone's current position: from
                    // (0,0,0) to (0,10,0), with the clone at (5,2,0), becomes (5,2,0) to (5,12,0).
                    var forward = twp.to - twp.from;
                    twp.from = _tweenScaleGo.transform.localPosition;
                    twp.to = twp.from + forward;
                }
                regisTweens[i].ResetToBeginning();
                regisTweens[i].Play(true);
                regisTweens[i].SetOnFinished(new EventDelegate.Callback(OnClickPopFinish));
            }
        }

        private void OnClickPopFinish() {
            // Every tweener registers this callback, so only the first finish restores the
            // facility; later calls find it cleared and stop here.
            if (_currentFacility == null) return;
            _currentFacility.LoadTransformData();
            _currentFacility = null;
            if (_onFinish == null) return;
            _onFinish(this);
        }
    }
}
