/*
 * Holds two hidden arrays, GUID strings and objects, and sets a shared static dirty flag whenever
 * an instance is created, awakened, disabled or destroyed.
 */
using UnityEngine;

public class FG_GameObjectGUIDs : MonoBehaviour
{
	[HideInInspector]
	public string[] guids = new string[0];
	[HideInInspector]
	public Object[] objects = new Object[0];
	
	[System.NonSerialized]
	public static bool _dirty = true;
	
	FG_GameObjectGUIDs()
	{
		_dirty = true;
	}
	
	void Awake()
	{
		_dirty = true;
	}
	
	void OnDisable()
	{
		_dirty = true;
	}
	
	void OnDestroy()
	{
		_dirty = true;
	}
}
