/*
 * Generic object pool: idle objects wait in a queue, handed-out ones are tracked in a list, and
 * the pool size counts both. A PooledObjectAgent supplies the hooks. Prerequisite runs once at
 * setup, OnCreate and Init run per new object, OnGet runs per hand-out, ResetState runs on return,
 * and ReleaseResources with OnRelease run when an object is destroyed. New objects come from
 * FactoryMethod with FactoryParam, or else from T's parameterless constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool<T> where T : class
{
    /// <summary>
    /// Counters the pool increments as objects move through it. Live instances are created minus
    /// destroyed, so 17 created and 2 destroyed give 15.
    /// </summary>
    public class ObjectPoolDiagnostics
    {
        private int _totalUseCount;
        private int _objectResetFailedCount;
        private int _totalInstancesCreated;
        private int _totalInstancesDestroyed;
        private int _poolOverflowCount;
        private int _returnedToPoolCount;

        public int TotalLiveInstancesCount
        {
            get { return _totalInstancesCreated - _totalInstancesDestroyed;}
        }

        public int TotalUseCount
        {
            get { return _totalUseCount;}
        }

        public int ObjectResetFailedCount
        {
            get { return _objectResetFailedCount;}
        }

        public int TotalInstancesCreated
        {
            get{return _totalInstancesCreated;}
        }

        public int TotalInstancesDestroyed
        {
            get { return _totalInstancesDestroyed;}
        }

        public int PoolOverflowCount
        {
            get{return _poolOverflowCount;}
        }

        public int ReturnedToPoolCount
        {
            get{return _returnedToPoolCount;}
        }

        public void IncrementUseCount()
        {
            _totalUseCount++;
        }

        public void IncrementObjectsCreatedCount()
        {
            _totalInstancesCreated++;
        }

        public void IncrementObjectsDestroyedCount()
        {
            _totalInstancesDestroyed++;
        }

        public void IncrementPoolOverflowCount()
        {
            _poolOverflowCount++;
        }

        public void IncrementResetStateFailedCount()
        {
            _objectResetFailedCount++;
        }

        public void IncrementReturnedToPoolCount()
        {
            _returnedToPoolCount++;
        }
    }

    private string _poolName;
    private PooledObjectAgent _poolObjAgent;
    private int _PoolSize;
    /// <summary>
    /// Used by the constructors that take no size.
    /// </summary>
    private readonly int _DefaultPoolSize = 8;
    
    /// <summary>
    /// Passed to FactoryMethod on every creation. It is public, so changing it affects only objects
    /// made afterwards.
    /// </summary>
    public object FactoryParam;

    public ObjectPool(PooledObjectAgent agent)
    {
        initializePool(agent, _DefaultPoolSize, null, null);
    }

    public ObjectPool(PooledObjectAgent agent, int poolSize)
    {
        initializePool(agent, poolSize, null, null);
    }
    
    public ObjectPool(PooledObjectAgent agent, Func<object, T> factoryMethod, object param)
    {
        initializePool(agent, _DefaultPoolSize, factoryMethod, param);
    }
    
    public ObjectPool(PooledObjectAgent agent, int poolSize, Func<object, T> factoryMethod, object param)
    {
        initializePool(agent, poolSize, factoryMethod, param);
    }

    public ObjectPoolDiagnostics Diagnostics { get; private set; }
    
    /// <summary>
    /// Idle plus handed-out objects. adjustPoolSize grows the pool until this reaches PoolSize.
    /// </summary>
    public int ObjectsInPoolCount
    {
        get { return _pooledObjects.Count + _usedObjects.Count;}
    }

    public int PoolSize
    {
        get
        {
            return _PoolSize;
        }
        // Zero is rejected with a log. A larger value fills the queue at once. A smaller value
        // removes no objects, because adjustPoolSize only adds.
        set
        {
            if (value == 0)
            {
                Debug.LogError("The Object Pool size can not be zero!");
                return;
            }
            _PoolSize = value;
            adjustPoolSize();
        }
    }

    public Func<object, T> FactoryMethod { get; private set; }

    private Queue<T> _pooledObjects { get; set; }

    private List<T> _usedObjects { get; set; }

    /// <summary>
    /// When the queue is empty, the size doubles, the queue is refilled and one extra object is
    /// made for the caller. With size 8 and all 8 handed out, PoolSize becomes 16 and eight idle
    /// objects are created. A ninth new one is returned, leaving 9 in use, 8 idle and 17 in all.
    /// </summary>
    public T GetObject()
    {
        T reusable;
        if (!DotNetExtend.TryDequeue(_pooledObjects, out reusable))
        {
            PoolSize *= 2;
            // The PoolSize setter has already filled the pool, so this call adds nothing.
            adjustPoolSize();
            reusable = createPooledObject();
            Diagnostics.IncrementPoolOverflowCount();
        }

        Diagnostics.IncrementUseCount();
        _poolObjAgent.OnGet(reusable);
        _usedObjects.Add(reusable);
        return reusable;
    }

    /// <summary>
    /// Objects not in the used list are ignored, including a second return of the same object. A
    /// null entry is dropped from the list but not queued. With needRest set, a failed reset
    /// destroys the object instead of queuing it.
    /// </summary>
    public void ReturnObjectToPool(T returnedObject, bool needRest = true)
    {
        if (!_usedObjects.Contains(returnedObject))
        {
            return;
        }
        
        _usedObjects.Remove(returnedObject);
        
        if (returnedObject == null)
        {
            return;
        }

        if (needRest && !_poolObjAgent.ResetState(returnedObject))
        {
            Diagnostics.IncrementResetStateFailedCount();
            destroyPooledObject(returnedObject);
            return;
        }

        Diagnostics.IncrementReturnedToPoolCount();
        _pooledObjects.Enqueue(returnedObject);
    }

    public void RecycleAllObject()
    {
        // Each call removes _usedObjects[0], so the loop ends when the list is empty.
        while (_usedObjects.Count > 0)
        {
            ReturnObjectToPool(_usedObjects[0]);
        }
    }

    /// <summary>
    /// Returns every handed-out object without a reset, destroys all idle ones, then calls
    /// OnReleasePool. Nulling the queue makes a second call return at once.
    /// </summary>
    public void ReleasePool()
    {
        if (_usedObjects == null || _pooledObjects == null)
        {
            return;
        }
        
        while (_usedObjects.Count > 0)
        {
            ReturnObjectToPool(_usedObjects[0], false);
        }

        while (_pooledObjects.Count > 0)
        {
            var destroyedObj = _pooledObjects.Dequeue();
            destroyPooledObject(destroyedObj);
        }
        _pooledObjects = null;
        _poolObjAgent.OnReleasePool();
    }

    private void initializePool(PooledObjectAgent poolObjAgent, int poolSize, Func<object, T> factoryMethod, object param)
    {
        // On a null agent or zero size, this logs and returns before any field is set.
        if (poolObjAgent == null)
        {
            Debug.LogError("The pool object agent can not be null!");
            return;
        }
        
        if (poolSize == 0)
        {
            Debug.LogError("The object pool size can not be zero!");
            return;
        }

        _poolObjAgent = poolObjAgent;
        // Prerequisite runs before adjustPoolSize creates objects, so agent setup such as a parent
        // root exists before OnCreate.
        _poolObjAgent.Prerequisite();
        FactoryMethod = factoryMethod;
        FactoryParam = param;
        _PoolSize = poolSize;
        _poolName = poolObjAgent.ObjAlias;
        _pooledObjects = new Queue<T>();
        _usedObjects = new List<T>();
        Diagnostics = new ObjectPoolDiagnostics();
        adjustPoolSize();
    }

    private void adjustPoolSize()
    {
        while (ObjectsInPoolCount < PoolSize)
        {
            _pooledObjects.Enqueue(createPooledObject());
        }
    }

    /// <summary>
    /// If the parameterless constructor throws, the error is logged. The null value is still passed
    /// to OnCreate and Init and counted as created.
    /// </summary>
    private T createPooledObject()
    {
        T newObj = default(T);
        
        if (FactoryMethod != null)
        {
            newObj = FactoryMethod(FactoryParam);
        }
        else
        {
            try
            {
                newObj = (T)Activator.CreateInstance(typeof(T));
            }
            catch (Exception)
            {
                Debug.LogErrorFormat("Can not create new object by default construction with type : {0}", typeof (T));
            }
        }
        _poolObjAgent.OnCreate(newObj);
        _poolObjAgent.Init(newObj);
        Diagnostics.IncrementObjectsCreatedCount();
        return newObj;
    }

    /// <summary>
    /// Null objects are skipped. Otherwise the base agent's ReleaseResources runs before the
    /// agent's own OnRelease hook.
    /// </summary>
    private void destroyPooledObject(T objectToDestroy)
    {
        if (objectToDestroy == null)
        {
            return;
        }

        _poolObjAgent.ReleaseResources(objectToDestroy);
        _poolObjAgent.OnRelease(objectToDestroy);
        Diagnostics.IncrementObjectsDestroyedCount();
    }
}
