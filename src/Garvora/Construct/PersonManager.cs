/*
 * Keeps track of live Person objects by id. A new person is either taken back from a per-id pool
 * of earlier removed ones or instantiated from the prefab named in the person config sheet. Born
 * positions stored with SetPersonBornPos are applied each time AddPerson hands out a person, so
 * they must be set before the add to take effect. RemovePerson parks the person in the pool
 * instead of destroying it, and UnloadAll destroys both active and pooled people. The class also
 * spawns and despawns LinkObject instances, either through PoolBoss from prefabs it loads once and
 * caches, or by wrapping an existing GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PelviRio;

namespace Garvora.Construct
{
    /// <summary>
    /// Marks the class for XLua's Lua-to-C# binding.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    public class PersonManager : SimpleSingleton<PersonManager>
    {
        /// <summary>
        /// Used only by LoadLinkPrefab; link paths are resolved under "Prefab/Model/".
        /// </summary>
        private static readonly string ModelPrefabPrefix = "Prefab/Model";

        public static PersonManager Instance { get { return SimpleSingleton<PersonManager>.Instance; } }

        /// <summary>
        /// Active persons keyed by id. An entry can still hold a destroyed Person, and
        /// IsPersonExist treats such an entry as absent.
        /// </summary>
        public Dictionary<string, Person> personDict = new Dictionary<string, Person>();
		
		/// <summary>
		/// Holds at most one parked Person per id, so a pooled instance is only ever reused for the
		/// same id it was created with.
		/// </summary>
		private Dictionary<string, Person> _personPool = new Dictionary<string, Person>();

        //记录所有已经添加过的person(用于检查显示/隐藏的状况)
        public List<Person> AllPerson = new List<Person>();
        /// <summary>
        /// Survives RemovePerson and UnloadAll, so a re-added person goes back to the same born
        /// position.
        /// </summary>
        private Dictionary<string, Vector3> _personToBornDict = new Dictionary<string, Vector3>();
        /// <summary>
        /// Link prefabs keyed by their relative path. Entries are never evicted, and UnloadAll does
        /// not clear them.
        /// </summary>
        private Dictionary<string, GameObject> _prefabDict = new Dictionary<string, GameObject>();

        /// <summary>
        /// Returns the existing live person, or a pooled or newly built one, and registers it.
        /// Returns null only when the config sheet has no row for the id.
        /// </summary>
        public Person AddPerson(string personId)
        {
            if (IsPersonExist(personId))
            {
                // Adding the same id twice returns the same instance and does not append it to
                // AllPerson a second time.
                return personDict[personId];
            }
			Person person = null;
			
			//看能否从对象池里获取到	
			if (_personPool.ContainsKey(personId))
			{
				// The person is taken out of the pool before OnSpawn, so it is never in the pool
				// and personDict at the same time.
				person = _personPool[personId];
				_personPool.Remove(personId);
				person.OnSpawn();
			}
			else
			{
				PersonBaseInfoData data = ConfManager.Instance.LoadPersonBaseInfoSheet().GetPersonBaseInfoData(personId);
				if (data == null)
				{
					Debug.LogWarning("Can NOT AddPerson : " + personId);
					return null;
				}
				
				// The prefab path is "Prefab/" followed by the configured template name, and the
				// instance is renamed after the id, e.g. id "p1" gives "Person_p1".
				GameObject goPerson = GameAssetManager.LoadPrefab("Prefab/" + data.TemplateName);
				GameObject temp = GameObject.Instantiate(goPerson);
				temp.name = "Person_" + personId;
				person = temp.GetComponent<Person>();
				// Init runs only on fresh instances; pooled ones keep their earlier Init and get
				// OnSpawn instead.
				person.Init(personId);		
			}	
			
			// The indexer assignment also overwrites a stale entry whose GameObject was destroyed.
			personDict[personId] = person;

			AllPerson.Add(person);

            // Applied on every add, including pool reuse, so a reused person does not keep the
            // spot where it was despawned.
            if (_personToBornDict.ContainsKey(personId))
            {
                person.SetPosition(_personToBornDict[personId]);
            }
            return person;
        }

        /// <summary>
        /// Does nothing for unknown or destroyed persons. Otherwise it despawns the person and
        /// moves it to the pool, where the next AddPerson for this id picks it up.
        /// </summary>
        public void RemovePerson(string personId)
        {
            if (IsPersonExist(personId))
            {
				Person person = personDict[personId];
				
				person.OnDespawn();
				personDict.Remove(personId);
				AllPerson.Remove(person);
				
				//添加到对象池里
				_personPool[personId] = person;
            }
        }

        public Person GetPerson(string personId)
        {
            // Returns null both for ids never added and for persons whose GameObject has been
            // destroyed.
            if (!IsPersonExist(personId))
            {
                return null;
            }
            return personDict[personId];
        }

        public bool IsPersonExist(string personId)
        {
            // Unity's overloaded == makes a destroyed component compare equal to null, so both
            // checks catch objects that were destroyed outside this manager.
            return personDict.ContainsKey(personId) && personDict[personId] != null 
                && personDict[personId].gameObject != null;
        }

        public void SetPersonBornPos(string personId, string targetStr)
        {
            // The target string is converted once here; later reads return the stored Vector3.
            Vector3 pos = ConstructUtility.TargetStrToPos(targetStr);
            _personToBornDict[personId] = pos;
        }

        public Vector3 GetBornPos(string personId)
        {
            if (_personToBornDict.ContainsKey(personId))
            {
                return _personToBornDict[personId];
            }
            // The fallback is the world origin, which callers cannot tell apart from a real born
            // position at the origin.
            return Vector3.zero;
        }

        public void SetAllPersonVisible(bool pIsVisible)
        {
            // Only active persons are affected; pooled ones keep whatever visibility they had.
            Dictionary<string, Person>.Enumerator enumerator = personDict.GetEnumerator();

            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.SetVisible(pIsVisible);
            }
        }

        /// <summary>
        /// 清除所有Person
        /// </summary>
        public void UnloadAll()
        {
            {
                // Destroy is deferred to the end of the frame, so the Person components stay
                // readable while the loop runs.
                Dictionary<string, Person>.Enumerator enumerator = personDict.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    enumerator.Current.Value.Unload();
                    GameObject.Destroy(enumerator.Current.Value.gameObject);
                }
            }
			
			{
				Dictionary<string, Person>.Enumerator enumerator = _personPool.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Value.Unload();
                    GameObject.Destroy(enumerator.Current.Value.gameObject);
                }
			}
            // Clearing happens after both loops, because modifying a dictionary invalidates its
            // enumerator.
            personDict.Clear();
            _personPool.Clear();
            AllPerson.Clear();
        }

        public LinkObject ShowLinkObject(string path, Transform transLinkTarget)
        {
            // Defaults to the faded, non-immediate appearance.
            return ShowLinkObject(path, transLinkTarget, false);
        }

        public LinkObject ShowLinkObject(string path, Transform transLinkTarget, bool isImmediate)
        {
            GameObject go = LoadLinkPrefab(path);
            // Spawned at the origin with no parent; placement is left to the LinkObject once its
            // target is set.
            Transform transLink = PoolBoss.Spawn(go.transform, Vector3.zero, Quaternion.identity, null);
            LinkObject linkObj = transLink.GetComponent<LinkObject>();
            // OnSpawned is called here only when the component had to be added. A LinkObject
            // already on the prefab is not called here.
            if (linkObj == null)
            {
                linkObj = transLink.gameObject.AddComponent<LinkObject>();
                linkObj.OnSpawned();
            }
            if (isImmediate)
            {
                // Called before SetLinkTarget when the object must appear without a fade-in.
                linkObj.FastUpdateAlpha();
            }
            linkObj.SetLinkTarget(transLinkTarget);
            return linkObj;
        }

        public LinkObject ShowLinkObject(GameObject go, Transform transLinkTarget)
        {
            // The external object gets a component if it lacks one and always skips the fade. The
            // IsExternalGameObject flag makes DespawnLinkObject leave the object out of PoolBoss.
            LinkObject linkObj = NGUITools.AddMissingComponent<LinkObject>(go);
            linkObj.OnSpawned();
            linkObj.FastUpdateAlpha();
            linkObj.SetLinkTarget(transLinkTarget);
            linkObj.IsExternalGameObject = true;

            return linkObj;
        }

        public void HideLinkObject(LinkObject linkObj, bool isImmediate)
        {
            // Only forwards the immediate flag; the LinkObject handles its own teardown.
            linkObj.DoDestroy(isImmediate);
        }

        public void DespawnLinkObject(LinkObject linkObj)
        {
            // External objects were never spawned by PoolBoss, so they only get OnDespawned;
            // pooled ones go back to PoolBoss.
            if (linkObj.IsExternalGameObject)
            {
                linkObj.OnDespawned();
            }
            else
            {
                PoolBoss.Despawn(linkObj.transform);
            }
        }

        /// <summary>
        /// Loads each path once, e.g. "a/b" loads "Prefab/Model/a/b", and serves later calls from
        /// _prefabDict.
        /// </summary>
        private GameObject LoadLinkPrefab(string path)
        {
            if (_prefabDict.ContainsKey(path))
            {
                return _prefabDict[path];
            }
            GameObject go = GameAssetManager.LoadPrefab(ModelPrefabPrefix + "/" + path);
            _prefabDict[path] = go;
            return go;
        }
    }
}
