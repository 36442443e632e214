/*
 * Sends social commands over a NetProtocol and forwards its packets and connection changes to the
 * SocialEventHandler on the same GameObject. init must run first: it subscribes to the protocol's
 * events, resets the state to disconnected and sends the authorization command. An
 * AuthResponseData packet then marks the API authorized. OnDestroy unsubscribes and disconnects
 * the protocol.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.network.data;

public class SocialApi : MonoBehaviour
{
	private enum State
	{
		disconnected,
		authorized
	}

	private State _state;

	private NetProtocol _protocol;

	public SocialEventHandler SocialEventHandler;

	/// <summary>
	/// Throws NullReferenceException if read before init sets _protocol.
	/// </summary>
	public bool isConnected => _protocol.isConnected;

	public bool isAuthorized => _state == State.authorized;

	private void Awake()
	{
		SocialEventHandler = GetComponent<SocialEventHandler>();
	}

	public void init(NetProtocol protocol)
	{
		Debug.Log("Social api init");
		_protocol = protocol;
		_protocol.OnPacketRecievedEvent += OnPacketRecieved;
		_protocol.OnStatusChangedEvent += OnStatusChanged;
		_state = State.disconnected;
		_protocol.send(createAuthorizationCommand());
	}

	private IData createAuthorizationCommand()
	{
		SocialProfile socialProfile = Profile.instance.socialProfile;
		// Friend ids come from the loaded Facebook friend list and are parsed to long, so a
		// non-numeric id throws before anything is sent.
		return CommandFactory.authorize(socialProfile.facebookSyncId, makeUserIds(socialProfile.fbFriends.getUsers()), Profile.instance.maxSeaDistance);
	}

	private void OnDestroy()
	{
		if (_protocol != null)
		{
			_protocol.OnPacketRecievedEvent -= OnPacketRecieved;
			_protocol.OnStatusChangedEvent -= OnStatusChanged;
			_protocol.disconnect();
		}
	}

	public void TestAddItemsToCollections()
	{
		_protocol.send(CommandFactory.TESTADDALLCOLLITEMS());
	}

	public void sendGiftsToUsers(BasicUserData[] users)
	{
		_protocol.send(CommandFactory.sendGifts(makeUserIds(users)));
	}

	public void notifyAboutInvitation(string[] userIds)
	{
		_protocol.send(CommandFactory.requestInviteFriends(makeUserIds(userIds)));
	}

	public void notifyAboutRequestReceiveGift(int giftID)
	{
		_protocol.send(CommandFactory.requestReceiveGift(giftID));
	}

	public void notifyAboutSharing(EggPostType postType)
	{
		_protocol.send(CommandFactory.requestEggPost(postType));
	}

	public void notifyAboutTwistCollections()
	{
		_protocol.send(CommandFactory.twistCollections());
	}

	public void notifyAboutReadyCollections(bool isMain)
	{
		_protocol.send(CommandFactory.buildCollections(isMain));
	}

	public void updateMySeaDistance(int distance)
	{
		_protocol.send(CommandFactory.updateMySeaDistance(distance));
	}

	public void getFriendsSeadistance()
	{
		_protocol.send(CommandFactory.getFriendsSeadistance());
	}

	public void notifyAboutOpenGift()
	{
	}

	private void OnPacketRecieved(IData packet)
	{
		// The auth response goes to OnAuthPacketRecieved and then, like every other packet, to
		// OnPacketRecieved.
		if (packet is AuthResponseData)
		{
			_state = State.authorized;
			SocialEventHandler.OnAuthPacketRecieved(packet);
		}
		SocialEventHandler.OnPacketRecieved(packet);
	}

	private void OnStatusChanged(bool isConnected)
	{
		SocialEventHandler.OnStatusChanged(isConnected);
	}

	/// <summary>
	/// Not tied to this instance; it reads only SocialManager's login and friends-loaded flags.
	/// </summary>
	public static bool canBeAuthorized()
	{
		return SocialManager.instance.IsLoggedIn && SocialManager.instance.IsFriendsLoaded;
	}

	/// <summary>
	/// Parses each id with long.Parse and keeps their order, so "123" and "45" become 123 and 45. A
	/// non-numeric id throws FormatException, and one beyond the long range throws
	/// OverflowException.
	/// </summary>
	private static List<long> makeUserIds(BasicUserData[] users)
	{
		List<long> list = new List<long>(users.Length);
		for (int i = 0; i < users.Length; i++)
		{
			list.Add(long.Parse(users[i].getId()));
		}
		return list;
	}

	private List<long> makeUserIds(string[] userIds)
	{
		List<long> list = new List<long>(userIds.Length);
		for (int i = 0; i < userIds.Length; i++)
		{
			list.Add(long.Parse(userIds[i]));
		}
		return list;
	}
}
