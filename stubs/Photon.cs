// Stand-in for Photon PUN, the online-race network. The game server is not rebuilt: one client in one
// process. Connecting succeeds at once, rooms we create are listed and joined, and RPCs to others
// reach no one and are printed. A test or the start's rival lines play the other player through the
// seams marked so.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	// Reading a missing key gives null, as Photon's Hashtable does.
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object value;
				return key != null && TryGetValue(key, out value) ? value : null;
			}
			set { base[key] = value; }
		}
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView
		{
			get { return GetComponent<PhotonView>(); }
		}
	}
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	OthersBuffered,
	AllViaServer,
	AllBufferedViaServer
}

public enum DisconnectCause
{
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonMessageInfo
{
}

// Values written in order and read back in the same order.
public class PhotonStream
{
	public bool isWriting;
	Queue<object> values = new Queue<object>();

	public void Serialize(ref Vector3 value)
	{
		if (isWriting)
		{
			values.Enqueue(value);
		}
		else if (values.Count > 0)
		{
			value = (Vector3)values.Dequeue();
		}
	}

	public void Serialize(ref Quaternion value)
	{
		if (isWriting)
		{
			values.Enqueue(value);
		}
		else if (values.Count > 0)
		{
			value = (Quaternion)values.Dequeue();
		}
	}
}

public class PhotonPlayer
{
	public string name = "";

	public PhotonPlayer(string name)
	{
		this.name = name;
	}
}

public class RoomInfo
{
	public string name;
	public bool open = true;
	public bool visible = true;
	public int playerCount;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
}

public class Room : RoomInfo
{
	internal bool ours;
	internal PhotonPlayer host;
}

public class RoomOptions
{
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
	public int maxPlayers;
	public bool isVisible = true;
	public bool isOpen = true;
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public bool isMine = true;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		bool toAll = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer || target == PhotonTargets.AllBufferedViaServer;
		bool toUs = target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
		if (!toUs)
		{
			string[] args = new string[parameters == null ? 0 : parameters.Length];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = parameters[i] is string ? "\"" + parameters[i] + "\"" : Convert.ToString(parameters[i], System.Globalization.CultureInfo.InvariantCulture);
			}
			Console.WriteLine("[Photon] RPC " + methodName + "(" + string.Join(", ", args) + ") to " + target);
		}
		if (toAll || toUs)
		{
			PhotonNetwork.Deliver(this, methodName, parameters);
		}
	}
}

public static class PhotonNetwork
{
	public static bool connected;
	public static bool insideLobby;
	public static bool autoJoinLobby = true;
	public static string playerName = "";
	public static Room room;
	public static PhotonPlayer player = new PhotonPlayer("");
	public static PhotonPlayer[] otherPlayers = new PhotonPlayer[0];

	static List<Room> rooms = new List<Room>();
	static int nextRoom = 1;

	public static bool inRoom
	{
		get { return room != null; }
	}

	public static bool isMasterClient
	{
		get { return room == null || room.ours; }
	}

	public static bool ConnectUsingSettings(string version)
	{
		Console.WriteLine("[Photon] connect, game version " + version);
		connected = true;
		Call("OnConnectedToMaster");
		if (autoJoinLobby)
		{
			JoinLobby();
		}
		return true;
	}

	public static bool JoinLobby()
	{
		if (!connected)
		{
			return false;
		}
		insideLobby = true;
		Call("OnJoinedLobby");
		return true;
	}

	/// <summary>
	/// CreateRoom ignores typedLobby, maxPlayers and customRoomPropertiesForLobby, so every custom
	/// property shows in the room list. PUN, by contrast, lists only the properties named for the
	/// lobby and caps the room at maxPlayers.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions options, object typedLobby)
	{
		if (roomName == null)
		{
			roomName = NewRoomName();
		}
		if (!connected || inRoom || rooms.Exists(r => r.name == roomName))
		{
			Call("OnPhotonCreateRoomFailed");
			return false;
		}
		Room made = new Room();
		made.name = roomName;
		made.ours = true;
		made.host = player;
		made.playerCount = 1;
		if (options != null)
		{
			made.open = options.isOpen;
			made.visible = options.isVisible;
			if (options.customRoomProperties != null)
			{
				foreach (KeyValuePair<object, object> pair in options.customRoomProperties)
				{
					made.customProperties[pair.Key] = pair.Value;
				}
			}
		}
		player.name = playerName;
		rooms.Add(made);
		List<string> shown = new List<string>();
		foreach (KeyValuePair<object, object> pair in made.customProperties)
		{
			shown.Add(pair.Key + "=" + pair.Value);
		}
		Console.WriteLine("[Photon] create room " + roomName + " {" + string.Join(", ", shown) + "}");
		room = made;
		otherPlayers = new PhotonPlayer[0];
		insideLobby = false;
		Call("OnCreatedRoom");
		Call("OnJoinedRoom");
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		Console.WriteLine("[Photon] join room " + roomName);
		Room found = rooms.Find(r => r.name == roomName);
		// A join needs exactly one player already in the room, so rooms hold two whatever
		// maxPlayers says; PUN checks the count against the room's maxPlayers instead.
		if (!connected || inRoom || found == null || found.ours || !found.open || found.playerCount != 1)
		{
			Call("OnPhotonJoinRoomFailed");
			return false;
		}
		player.name = playerName;
		found.playerCount = 2;
		room = found;
		otherPlayers = new PhotonPlayer[] { found.host };
		insideLobby = false;
		Call("OnJoinedRoom");
		return true;
	}

	public static bool LeaveRoom()
	{
		if (room == null)
		{
			return false;
		}
		Console.WriteLine("[Photon] leave room " + room.name);
		if (room.ours)
		{
			rooms.Remove(room);
		}
		else
		{
			room.playerCount = Math.Max(1, room.playerCount - 1);
		}
		room = null;
		otherPlayers = new PhotonPlayer[0];
		Call("OnLeftRoom");
		return true;
	}

	public static RoomInfo[] GetRoomList()
	{
		List<RoomInfo> listed = new List<RoomInfo>();
		foreach (Room r in rooms)
		{
			if (r.visible)
			{
				listed.Add(r);
			}
		}
		return listed.ToArray();
	}

	/// <summary>
	/// The group is ignored and the object is made only here, even outside a room; PUN refuses
	/// outside a room and also makes the object on every other client in it.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Make(prefabName, position, rotation, true);
	}

	/// <summary>
	/// Only the local copy is destroyed; PUN also removes the object on the other clients.
	/// </summary>
	public static void Destroy(PhotonView view)
	{
		if (view != null)
		{
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}

	static string NewRoomName()
	{
		return "room-" + nextRoom++ + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	// Seam, for a test or the start's rival lines: lists an open room with one player, hosted
	// elsewhere, named as the server names one.
	public static void ListRemoteRoom(ExitGames.Client.Photon.Hashtable properties, string hostPlayerName)
	{
		Room listed = new Room();
		listed.name = NewRoomName();
		listed.playerCount = 1;
		listed.host = new PhotonPlayer(hostPlayerName);
		if (properties != null)
		{
			foreach (KeyValuePair<object, object> pair in properties)
			{
				listed.customProperties[pair.Key] = pair.Value;
			}
		}
		rooms.Add(listed);
	}

	// Seam, for a test or the start's rival lines: the other player's car, which is not ours.
	public static GameObject InstantiateRemote(string prefabName, Vector3 position, Quaternion rotation)
	{
		return Make(prefabName, position, rotation, false);
	}

	// Seam, for a test or the start's rival lines: the other player's RPC reaches our [PunRPC] method.
	public static void DeliverRPC(PhotonView view, string methodName, params object[] args)
	{
		Deliver(view, methodName, args);
	}

	// Seam, for a test or the start's rival lines: the other player joins the room we host.
	public static void RemotePlayerJoins(string playerName)
	{
		if (room == null || !room.ours)
		{
			return;
		}
		PhotonPlayer other = new PhotonPlayer(playerName);
		otherPlayers = new PhotonPlayer[] { other };
		room.playerCount = 2;
		Call("OnPhotonPlayerConnected", other);
	}

	// For tests: forgets every room, player and connection.
	public static void Reset()
	{
		connected = false;
		insideLobby = false;
		autoJoinLobby = true;
		playerName = "";
		room = null;
		player = new PhotonPlayer("");
		otherPlayers = new PhotonPlayer[0];
		rooms.Clear();
		nextRoom = 1;
		callbacks.Clear();
	}

	static GameObject Make(string prefabName, Vector3 position, Quaternion rotation, bool mine)
	{
		UnityEngine.Object prefab = Resources.Load(prefabName);
		GameObject made = prefab == null ? null : UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
		if (made == null)
		{
			Debug.Log("[Photon] no prefab " + prefabName);
			return null;
		}
		PhotonView view = made.GetComponent<PhotonView>();
		if (view != null)
		{
			view.isMine = mine;
		}
		return made;
	}

	// Calls a [PunRPC] method of that name on the view's object, as PUN delivers an RPC.
	internal static void Deliver(PhotonView view, string methodName, object[] args)
	{
		if (view == null)
		{
			return;
		}
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		object[] given = args ?? new object[0];
		bool found = false;
		foreach (UnityEngine.MonoBehaviour behaviour in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			for (Type type = behaviour.GetType(); type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, flags | BindingFlags.DeclaredOnly);
				// A method is matched by name and argument count alone, with convertible arguments
				// converted to the parameter types; PUN checks the argument types and does not
				// convert.
				if (method != null && method.IsDefined(typeof(PunRPC), true) && method.GetParameters().Length == given.Length)
				{
					ParameterInfo[] wanted = method.GetParameters();
					object[] passed = new object[given.Length];
					for (int i = 0; i < given.Length; i++)
					{
						Type wantedType = wanted[i].ParameterType;
						passed[i] = given[i] != null && !wantedType.IsInstanceOfType(given[i]) && given[i] is IConvertible
							? Convert.ChangeType(given[i], wantedType, System.Globalization.CultureInfo.InvariantCulture)
							: given[i];
					}
					Invoke(method, behaviour, passed);
					found = true;
					break;
				}
			}
		}
		if (!found)
		{
			Debug.Log("[Photon] no [PunRPC] method " + methodName + " on " + view.gameObject.name);
		}
	}

	static readonly List<KeyValuePair<string, object[]>> callbacks = new List<KeyValuePair<string, object[]>>();
	static PhotonHandler handler;

	// Callbacks wait for the next frame, as PUN delivers them from its own Update.
	static void Call(string methodName, params object[] args)
	{
		callbacks.Add(new KeyValuePair<string, object[]>(methodName, args));
		if (handler == null)
		{
			handler = new GameObject("PhotonHandler").AddComponent<PhotonHandler>();
		}
	}

	internal static void DispatchCallbacks()
	{
		KeyValuePair<string, object[]>[] due = callbacks.ToArray();
		callbacks.Clear();
		foreach (KeyValuePair<string, object[]> callback in due)
		{
			Deliver(callback.Key, callback.Value);
		}
	}

	// Calls a callback on every MonoBehaviour in the scene that has it, as PUN does.
	static void Deliver(string methodName, object[] args)
	{
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			if (behaviour == null)
			{
				continue;
			}
			for (Type type = behaviour.GetType(); type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, flags | BindingFlags.DeclaredOnly);
				if (method != null && method.GetParameters().Length == args.Length)
				{
					Invoke(method, behaviour, args);
					break;
				}
			}
		}
	}

	static void Invoke(MethodInfo method, object target, object[] args)
	{
		try
		{
			method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}
}

// PUN's own scene object: delivers the network's callbacks once a frame.
public class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.DispatchCallbacks();
	}
}
