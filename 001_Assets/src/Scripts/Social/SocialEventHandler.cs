/*
 * Applies server packets to the shared social profile and raises events so other code can react.
 * The auth packet builds the starting state: chicken bonuses, collection wheels and inventory,
 * friends, sea records, invite data and gifts. Later packets go through OnPacketRecieved, which
 * changes only the affected part of that state and then passes the packet to
 * OnPacketRecievedFromhandlerEvent. Invite rewards and collection exchanges grant resources by
 * finding entries in Info.rewards and adding their amounts to the profile. A PlayerPrefs value
 * keeps the invite count already rewarded, so each invite step is granted once per device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taltalia.interfaces;
using taltalia.model;
using taltalia.model.collections;
using taltalia.network.data;
using UnityEngine;

public class SocialEventHandler : MonoBehaviour
{

    /// <summary>
    /// PlayerPrefs key for the invite count that has already been turned into rewards.
    /// FriendsInvitesAdded compares it with the current count.
    /// </summary>
    private const string invitedFriendsKey = "INVITED_FRIENDS_KEY";

    public Action OnItemsUpdated;
    public Action OnWheelTurned;
    public Action OnErrorRecieved;
    public Action OnFriendsInvitesAdded;

    public PhotonServicePacketHandler OnPacketRecievedFromhandlerEvent;
    public PhotonServiceStatusHandler OnStatusChangedEvent;

    public void OnAuthPacketRecieved(IData packet)
    {
        AuthResponseData newPacket = (AuthResponseData)packet;

        // The chicken house, collections and sea records are handled before the plain profile
        // fields are copied. None of these steps reads the fields set below.
        WorkOnChickenHouse(newPacket.ChickenHouse);
        ProcessCollectionData(newPacket.Collections, newPacket.Items);
        saveSeaRecords(newPacket.Friends);

        var invitedUsers = newPacket.InvitedUsers;
        Profile.instance.socialProfile.SendFriendInviteCount = newPacket.SentFriendInviteCount;
        Profile.instance.socialProfile.SendFriendInviteTaken = newPacket.SentFriendInviteTaken;
        var teeth = newPacket.Teeth;
        Profile.instance.socialProfile.serverFriends = newPacket.Friends;
        // A null InvitedUsers keeps the list already on the profile instead of clearing it.
        if (invitedUsers != null)
            Profile.instance.socialProfile.FbFriendsWithInviteIDs = invitedUsers;

        Profile.instance.socialProfile.giftsFromFriends = newPacket.Gifts;
        Profile.instance.socialProfile.giftsForInvites = newPacket.CData.FriendRewardIds;

    }

    public void OnPacketRecieved(IData packet)
    {
        // The first matching packet type wins. Each packet is then forwarded below whatever its
        // type, after the profile has been updated, so subscribers see the new state.
        if (packet is FriendSentGiftResultData)
            updateGiftData((FriendSentGiftResultData)packet);
        else if (packet is FriendInviteResultData)
            updateInviteData((FriendInviteResultData)packet);
        else if (packet is ChickOpenResultData)   HandleShareToSocial(packet);
        else if (packet is ErrorCodeData)
        {
            ShowErrorCode(packet);
            OnErrorRecieved();
        }
        else if (packet is CollectionUpdateData) UpdateCollections(packet);
        else if (packet is CollectionExchangedData)  UpdateItems(packet);
        else if (packet is ReceiveGiftRewardData)  UpdateItem(packet);
        else if (packet is FriendSeaDistanceUpdateData)  updateSeaDistances(packet);

        if (OnPacketRecievedFromhandlerEvent != null)
        {
            OnPacketRecievedFromhandlerEvent(packet);
        }
    }

    void updateInviteData(FriendInviteResultData data)
    {
        // Merges the new recipients into the known invite list without duplicates. For example, a
        // stored [5, 7] and SentTo [7, 9] give [5, 7, 9]. A missing list starts empty and is
        // stored on the profile.
        var friends = Profile.instance.socialProfile.FbFriendsWithInviteIDs;
        if (friends == null)
        {
            friends = new List<long>();
        }

        for (int i = 0; i < data.SentTo.Count; i++)
        {
            var inviteID = data.SentTo[i];
            if (!friends.Contains(inviteID))
            {
                friends.Add(inviteID);
            }
        }

        Profile.instance.socialProfile.FbFriendsWithInviteIDs = friends;

        // Rewards depend on the profile's SendFriendInviteCount, which this method does not
        // change, not on how many IDs were merged.
        FriendsInvitesAdded();
    }

    void updateGiftData(FriendSentGiftResultData packet)
    {
        // Updates or adds each friend in SentTo by ID. A match replaces the whole stored friend
        // object, not just its gift fields.
        var serverFriends = Profile.instance.socialProfile.serverFriends;
		if (serverFriends == null) {
			serverFriends = new List<SharedFriend> ();
		}

        foreach (var frnd in packet.SentTo)
        {
            var index = serverFriends.FindIndex(x => x.ID == frnd.ID);
            if (index >= 0)
            {
                serverFriends[index] = frnd;
            }
            else
            {
                serverFriends.Add(frnd);
            }
        }

        Profile.instance.socialProfile.serverFriends = serverFriends;
    }

	/// <summary>
	/// Passes the connection state to OnStatusChangedEvent when a subscriber is set.
	/// </summary>
	public void OnStatusChanged(bool isConnected)
	{
		if (OnStatusChangedEvent != null)
		{
			OnStatusChangedEvent(isConnected);
		}
	}

    /// <summary>
    /// Newly opened chicks go through the same RecieveChickenBonus path as the chicken house at
    /// login.
    /// </summary>
    void HandleShareToSocial(IData packet)
    {
        ChickOpenResultData newPacket = (ChickOpenResultData)packet;
        foreach (var chick in newPacket.Chicks)
        {
            Profile.instance.socialProfile.SharedBonuses.RecieveChickenBonus(chick);
        }
    }

    void ShowErrorCode(IData packet)
    {
        ErrorCodeData newPacket = (ErrorCodeData)packet;
        var error = newPacket.ErrorID.ToString();

        CheckOnSocialErrors(error);
    }

    /// <summary>
    /// Matches substrings in the string form of the error ID. One ID can set more than one network
    /// flag, and an ID that matches none changes nothing.
    /// </summary>
    void CheckOnSocialErrors(string errorId)
    {
        if (errorId.Contains("face"))
        {
            Profile.instance.socialProfile.SharedBonuses.IsFacebook = true;
        }
        if (errorId.Contains("insta"))
        {
            Profile.instance.socialProfile.SharedBonuses.IsInstagram = true;
        }
        if (errorId.Contains("twitt"))
        {
            Profile.instance.socialProfile.SharedBonuses.IsTwitter = true;
        }
    }

    /// <summary>
    /// Replaces only the spin cost, spin time and both wheels. Items already held in
    /// SocialCollections stay as they are.
    /// </summary>
    void UpdateCollections(IData packet)
    {
        var col_data = (CollectionUpdateData)packet;
        var column = col_data.Collections;

        var socialCol = Profile.instance.socialProfile.SocialCollections;
        socialCol.SpinCost = column.SpinCost;
        socialCol.TimeSpin = column.TimeSpin;

        SocialCollectionWheel wheelMain = SetupWheel(column.main);
        SocialCollectionWheel wheelSupport = SetupWheel(column.support);

        socialCol.Main = wheelMain;
        socialCol.Support = wheelSupport;

        Profile.instance.socialProfile.SocialCollections = socialCol;

        OnWheelTurned();
    }

    /// <summary>
    /// Stores the received count as the new value, replacing the old one rather than adding to it.
    /// </summary>
    void UpdateItem(IData packet)
    {
        var data = (ReceiveGiftRewardData)packet;
        var items = Profile.instance.socialProfile.SocialCollections.Items;

        if (items.ContainsKey (data.Item.ID)) {
			items [data.Item.ID] = data.Item.Count;
		} else {
			items.Add (data.Item.ID, data.Item.Count);
		}
		
        OnItemsUpdated();
    }

    /// <summary>
    /// An ItemID of 0 means there is no reward to grant. Otherwise the matching reward's resources
    /// are added before item counts change.
    /// </summary>
    void UpdateItems(IData packet)
    {
        var data = (CollectionExchangedData)packet;
        var items = Profile.instance.socialProfile.SocialCollections.Items;

        if (data.ItemID != 0)
            FindReward(data.ItemID);

        // Each item's count replaces the stored one. For example, a stored 3 and a packet count of
        // 1 leave 1.
        foreach (var item in data.Items)
        {
            if (items.ContainsKey(item.ID))
            {
                items[item.ID] = item.Count;
            }
            else
            {
                items.Add(item.ID, item.Count);
            }
        }

        Profile.instance.socialProfile.SocialCollections.Items = items;

        if (OnItemsUpdated != null)
        {
            OnItemsUpdated();
        }
    }

    /// <summary>
    /// Builds a fresh SocialCollections from the auth data and replaces any earlier one on the
    /// profile. A null item list gives an empty inventory.
    /// </summary>
    void ProcessCollectionData(SharedCollectionsField collectionField, List<taltalia.model.inventory.SharedInventoryItem> items)
    {
        var socialCollections = new SocialCollections();

        socialCollections.SpinCost = collectionField.SpinCost;
        socialCollections.TimeSpin = collectionField.TimeSpin;

        SocialCollectionWheel wheelMain = SetupWheel(collectionField.main);
        SocialCollectionWheel wheelSupport = SetupWheel(collectionField.support);

        var shared_inventory = new Dictionary<int, int>();

        if (items != null) {
			foreach (var item in items) {
				// Dictionary.Add throws if the same item ID appears twice in the list.
				shared_inventory.Add(item.ID, item.Count);
			}
		}

        socialCollections.Main = wheelMain;
        socialCollections.Support = wheelSupport;
        socialCollections.Items = shared_inventory;

        Profile.instance.socialProfile.SocialCollections = socialCollections;
    }

    /// <summary>
    /// Copies the server wheel into new CollectionItem objects, keeping ID, Index and Rate in list
    /// order.
    /// </summary>
    SocialCollectionWheel SetupWheel(SharedCollection wheelCol)
    {
        SocialCollectionWheel wheel = new SocialCollectionWheel();

        wheel.Diff = wheelCol.Diff;
        wheel.Items = new List<CollectionItem>();

        for (int i = 0; i < wheelCol.Items.Count; i++)
        {
            var newItem = new CollectionItem();
            newItem.ID = wheelCol.Items[i].ID;
            newItem.Index = wheelCol.Items[i].Index;
            newItem.Rate = wheelCol.Items[i].Rate;

            wheel.Items.Add(newItem);
        }

        return wheel;
    }

    /// <summary>
    /// On the first call on this device there is no stored key, so every step from 0 up to the
    /// current count is rewarded. The current count is stored before rewarding.
    /// </summary>
    void FriendsInvitesAdded()
    {
        int curKey = Profile.instance.socialProfile.SendFriendInviteCount;

        if (!PlayerPrefs.HasKey(invitedFriendsKey))
        {
            PlayerPrefs.SetInt(invitedFriendsKey, curKey);
            AddedBonuses(0, curKey);
        }
        else
        {
            var prevKey = PlayerPrefs.GetInt(invitedFriendsKey);
            PlayerPrefs.SetInt(invitedFriendsKey, curKey);

            AddedBonuses(prevKey, curKey);
        }

        OnFriendsInvitesAdded();
    }

    /// <summary>
    /// Grants the reward for each step after startCount up to lastCount. For example, startCount 2
    /// and lastCount 4 read inviteRewards[3] and [4]. A content of 0 grants nothing. When lastCount
    /// is not larger than startCount, nothing is granted.
    /// </summary>
    void AddedBonuses(int startCount, int lastCount)
    {
        for (int i = startCount; i < lastCount; i++)
        {
            int step = i + 1;
            int bonusId = Info.inviteRewards[step].content;
            if (bonusId != 0)
                FindReward(bonusId);
        }
    }
    
    /// <summary>
    /// Adds each resource count in the reward to the player's current amount of that kind.
    /// </summary>
    void AddBonuses(RewardInfo rewardInfo)
    {
        foreach (var item in rewardInfo.resources)
        {
            var tempRes = Profile.instance.GetResource(item.resource.kind);
            Profile.instance.SetResource(item.resource.kind, tempRes += item.resource.count);
        }
    }

    /// <summary>
    /// Every entry whose id matches is applied, not only the first.
    /// </summary>
    void FindReward(int id)
    {
        foreach (var item in Info.rewards)
        {
            if (item.id == id)
                AddBonuses(item);
        }
    }

    void updateSeaDistances(IData packet)
    {
        FriendSeaDistanceUpdateData data = (FriendSeaDistanceUpdateData)packet;
        // Only Method 1 changes state. Any other value leaves the profile as it was.
        switch(data.Method) {
            case 1:
                updateFriendsSeaRecords(data.Results);
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Sets SeaDistance on known friends with the same ID. Every result still gets a record, even
    /// for IDs with no friend. The records array is replaced, in dictionary enumeration order.
    /// </summary>
    void updateFriendsSeaRecords(Dictionary<long, int> results) {
        var serverFriends = Profile.instance.socialProfile.serverFriends;
        FriendSeaRecord[] seaRecords = new FriendSeaRecord[results.Count];
        var i = 0;

        foreach (var record in results) {
            var id = record.Key;
            var distance = record.Value;

            var frnd = serverFriends.Find(x => x.ID == id);
            if (frnd != null) {
                frnd.SeaDistance = distance;
            }

            seaRecords[i] = new FriendSeaRecord() { userId = id, distance = distance };
            i++;
        }

        Profile.instance.socialProfile.seaRecords = seaRecords;
    }

    /// <summary>
    /// A null or empty friend list leaves seaRecords null rather than an empty array.
    /// </summary>
    void saveSeaRecords(List<SharedFriend> friends) {
        FriendSeaRecord[] seaRecords = null;

        if (friends != null && friends.Count > 0) {
            seaRecords = new FriendSeaRecord[friends.Count];

            for (var i = 0; i < friends.Count; i++) {
                seaRecords[i] = new FriendSeaRecord() { userId = friends[i].ID, distance = friends[i].SeaDistance };
            }
        }

        Profile.instance.socialProfile.seaRecords = seaRecords;
    }

    /// <summary>
    /// Sets the bonus end time, then passes each chick in the house to RecieveChickenBonus.
    /// </summary>
    void WorkOnChickenHouse(SharedChickenHouse chickHouse)
    {
        Profile.instance.socialProfile.SharedBonuses.BonusEndTime = chickHouse.TimeEnd;

        List<SharedChick> chicksList = chickHouse.Chickens;
        foreach (var chick in chicksList)
        {
            Profile.instance.socialProfile.SharedBonuses.RecieveChickenBonus(chick);
        }
    }

}
