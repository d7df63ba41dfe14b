/*
 * Graph node types sharing a link array, link count and previous-node reference, each adding its
 * own IDs and data.
 */
using UnityEngine;
using System;

public class INodeWP
{
	public int Count;
	public INodeWP PrevGuid;
	public INodeWP[] Link;
}

public class NodeWP : INodeWP
{
	public uint ID;
	public Vector3 Position;
}

public class MapNode : INodeWP
{
	public uint ID;
	public int Type;
	public int RegionID;
	public int WorldID;
}
