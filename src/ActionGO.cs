/*
 * Declares two callback types: one takes a Unity GameObject, the other takes one argument of any
 * type.
 */
using UnityEngine;
public delegate void ActionGO(GameObject go);

public delegate void Action<T>(T obj);
