/*
 * A serializable pair that ties a tab index to a resource kind.
 */
using System;

[Serializable]
public class ResourceTabDesc
{
	public int tabIndex;
	public ResourceKind resource;
}
