/*
 * Marker attribute that takes a type argument and discards it; it stores no data.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
