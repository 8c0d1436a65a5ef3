using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands the friends to invite, as FacebookManager loaded and filtered them, to the friend rows, and
/// sends their invites.
/// </summary>
public class MenuManager_Scripts : MonoBehaviour {
	public class FriendFB {
		public string ID;
		public string Name;
		public string Avatar;
	}
	// Empty until the invitable friends are loaded.
	public List<FriendFB> ListFriendFB {
		get {
			List<FriendFB> list = new List<FriendFB>();
			FacebookListFriend listFriend = FacebookManager.Instance.listFriend;
			if(listFriend != null){
				foreach(FacebookFriend friend in listFriend.data){
					list.Add(new FriendFB{ID = friend.id, Name = friend.name, Avatar = "https://graph.facebook.com/"+friend.id+"/picture?type=large"});
				}
			}
			return list;
		}
	}
	public void InviteFriend(string id){
		FacebookManager.Instance.InviteFriend(id, "Come and jump the towers with me!", "Invite");
	}
}
