/*
 * Reuses plain class instances, keyed by their runtime type. The singleton front creates a
 * per-type queue on first use and routes each call to it. Each queue hands back the oldest
 * recycled object or constructs a fresh one. Objects implementing IObjectPoolCallbackHandler are
 * notified on every spawn and despawn.
 */
using System;
using System.Collections.Generic;

namespace PelviRio
{
    public class ObjectPool : Singleton<ObjectPool>
    {
        Dictionary<Type, SingleTypeObjectPool> _cachedObjects = new Dictionary<Type, SingleTypeObjectPool>();

        public T Alloc<T>() where T : class, new()
        {
            var type = typeof(T);
            if (!_cachedObjects.ContainsKey(type))
            {
                _cachedObjects.Add(type, new SingleTypeObjectPool());
            }
            return _cachedObjects[type].Alloc<T>();
        }

        public void Recycle(object instance)
        {
            // The key is the runtime type, not the declared one, so an object recycled through a
            // base-type variable goes to its concrete type's queue. Only Alloc of that concrete
            // type gets it back.
            var type = instance.GetType();
            if (!_cachedObjects.ContainsKey(type))
            {
                _cachedObjects.Add(type, new SingleTypeObjectPool());
            }
            _cachedObjects[type].Recycle(instance);
        }

        public void Clear()
        {
            _cachedObjects.Clear();
        }
    }

    public class SingleTypeObjectPool
    {
        Queue<object> _cachedObjects = new Queue<object>();

        public T Alloc<T>() where T : class, new()
        {
            T instance = null;
            if (_cachedObjects.Count == 0)
            {
                instance = new T();
            }
            else
            {
                // Recycled objects come back first-in first-out and keep whatever field values
                // they had, so OnSpawn is the point where a reused object sees it is handed out
                // again.
                instance = _cachedObjects.Dequeue() as T;
            }
            var handler = instance as PelviRio.IObjectPoolCallbackHandler;
            if (handler != null)
            {
                handler.OnSpawn();
            }
            return instance;
        }

        public void Recycle(object instance)
        {
            var handler = instance as PelviRio.IObjectPoolCallbackHandler;
            if (null != handler)
            {
                handler.OnDespawn();
            }
            _cachedObjects.Enqueue(instance);
        }   

        public void Clear()
        {
            _cachedObjects.Clear();
        }
    }
}
