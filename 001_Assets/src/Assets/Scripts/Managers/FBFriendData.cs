/*
 * Same fields as FBUserData; friend list entries map to this type.
 */
using UnityEngine;

public class FBFriendData : FBUserData
{

}
