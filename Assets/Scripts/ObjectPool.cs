using UnityEngine;

/// <summary> An Object Pool for spawning recyclable objects. </summary>
public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// The prefab must carry an IRecyclableObject component, because the GetComponent result is
    /// stored directly.
    /// </summary>
    [SerializeField]
    private GameObject objectToPoolPrefab;

    [SerializeField]
    private int poolAmount = 5;

    [SerializeField]
    private Transform objectParent;

    System.Collections.Generic.List<IRecyclableObject> poolOfObjects = new System.Collections.Generic.List<IRecyclableObject>();

    /// <summary> Get a read-only reference to the pool of objects. </summary>
    public System.Collections.Generic.IEnumerable<IRecyclableObject> PoolOfObjects { get { return poolOfObjects; } }

    private void Awake()
    {
        CreateObjectPool();
    }

    /// <summary> Create a list of viable, unused recyclable objects to be used at any time. </summary>
    private void CreateObjectPool()
    {
        // Creates poolAmount instances in Awake so early requests need no Instantiate.
        for (int i = 0; i < poolAmount; i++)
        {
            CreateRecyclableObject();
        }
    }

    /// <summary> Provides an unused recyclable object from the pool. </summary>
    public IRecyclableObject GetUnusedObject()
    {
        // Returns the first object not in use. It is not marked as in use here, so repeated calls
        // before the caller uses it return the same object.
        for (int i = 0; i < poolOfObjects.Count; i++)
        {
            if (!poolOfObjects[i].IsInUse)
            {
                return poolOfObjects[i];
            }
        }

        // When every object is busy the pool grows by one; it never shrinks.
        return CreateRecyclableObject();
    }

    /// <summary> Create a recyclable object, store it in the pool of viable, and then return it to the caller. </summary>
    private IRecyclableObject CreateRecyclableObject()
    {
        IRecyclableObject newRecyclable;

        newRecyclable = Instantiate(objectToPoolPrefab, objectParent).GetComponent<IRecyclableObject>();
        poolOfObjects.Add(newRecyclable);

        return newRecyclable;
    }

    /// <summary> Recycle the given recyclable object. </summary>
    public void RecycleObject(IRecyclableObject recyclableObject)
    {
        // Does not check that the object belongs to this pool.
        recyclableObject.Recycle();
    }

    /// <summary> Recycle all recyclable objects in this pool. </summary>
    public void RecycleAllObjects()
    {
        foreach (IRecyclableObject recyclableObject in poolOfObjects)
        {
            recyclableObject.Recycle();
        }
    }
}
