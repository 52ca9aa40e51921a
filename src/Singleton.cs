/*
 * Provides lazily created global instances of component types. SingletonManager owns one
 * GameObject that survives scene loads. Singleton<T>.Instance adds a T component to that object
 * when no instance is registered. The constructor records each new component as the instance, so
 * the latest one constructed wins. ExecuteAfterCoroutine runs a callback once a given coroutine
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SingletonManager
{
    
    public static GameObject gameObject
    {
        get
        {
            if (_gameObject == null)
            {
                _gameObject = new GameObject("-SingletonManager");
                Object.DontDestroyOnLoad(_gameObject);
            }
            return _gameObject;
        }
    }
    static GameObject _gameObject = null;
}

public class Singleton<T> : MonoBehaviour where T : class
{
	protected static T _instance;

    public Singleton()
    {
        _instance = this as T;
    }
 
    public static T Instance
    {
        get { 
            // T is only constrained to class, so this is a plain reference check, not Unity's
            // destroyed-object test.
            if(_instance == null){
                _instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;
            }
			return _instance; }
    }

    public static void Instantiate()
    {
        _instance = Instance;
    }

    public void ExecuteAfterCoroutine(IEnumerator coroutine, System.Action action)
    {
        StartCoroutine(ExecuteAfterCoroutineActual(coroutine, action));
    }

    public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, System.Action action)
    {
        yield return StartCoroutine(coroutine);
        action();
    }
}
