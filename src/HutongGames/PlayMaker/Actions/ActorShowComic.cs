/*
 * Plays a comic sequence picked by ComicId and decides when the state ends. OnEnter first checks
 * that the comic config sheet has entries for the id; if it has none, it logs an error and
 * finishes. Otherwise ConstructManager shows the comic with OnComicFinish as the callback.
 * IsFastFinish then decides whether the state ends at once or when that callback fires.
 */
using Garvora.Construct;
using PelviRio;
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("Comic对话")]
    public class ActorShowComic : ComponentAction<ActorController>
    {
        public string ComicId;

        public bool IsFastFinish;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            List<ComicBaseInfoData> comicBaseInfoDataList = SimpleSingleton<ConfManager>.Instance.LoadComicBaseInfoSheet().GetComicBaseInfoDataList(ComicId);
            if (null == comicBaseInfoDataList)
            {
                ConstructUtility.ImportentError("Can NOT Load Conf by ComicId [" + ComicId + "]");
                Finish();
                return;
            }
            
            Action<String> act = OnComicFinish;
            ConstructManager.Instance.ShowComic(ComicId, act);

            if (IsFastFinish)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {

        }

        public override void OnExit()
        {

        }

        /// <summary>
        /// The comic id argument is not used; the callback only finishes the state when OnEnter has
        /// not already done so.
        /// </summary>
        private void OnComicFinish(String comicId)
        {
            if (!IsFastFinish)
            {
                Finish();
            }
        }
    }
}
