/*
 * Delegates for a one-argument void handler and for a parameterless producer of a value.
 */
using UnityEngine;

public delegate void CallbackNoRet<T>(T t);
public delegate T Callback<T>();
