/*
 * Wraps one SocialClientWrapper connection for a game service and turns its connection lifecycle
 * events into injected signals. The constructor creates the client and hooks the connect,
 * disconnect and reconnection callbacks. Each of those handlers logs and dispatches its signal
 * with this service as sender, so listeners can tell which Identity raised it. Connect attaches
 * the logic-message callback and starts the client, and Disconnect detaches it again. Queued
 * client messages are handled only when PollMessages or Disconnect pumps the queue.
 */
using Gamedesire.SGS;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Billiards.App.Signals;
namespace Assets.Scripts.Billiards.App.Services{
	public abstract class SgsService
	{
		
		private SocialClientWrapper socialClient;
		
		[Inject]
		public SGSConnectedSignal SGSConnectedSignal{ get; set; }

		[Inject]
		public SGSDisonnectedSignal SGSDisonnectedSignal{ get; set; }

		[Inject]
		public SGSReconnectionBeginSignal SGSReconnectionBeginSignal{ get; set; }

		[Inject]
		public SGSReconnectionSuccessSignal SGSReconnectionSuccessSignal{ get; set; }

		[Inject]
		public SGSReconnectionTimeoutSignal SGSReconnectionTimeoutSignal{ get; set; }
		
		/// <summary>
		/// Subclasses report one of these through Identity, and it tags every log line.
		/// </summary>
		public enum SgsIdentities{
			GamestateService,
			TableService,
			CupService
		};
		
		public SgsService()
		{
			socialClient = new SocialClientWrapper(new Unity3dSGSLogger(false));

			socialClient.OnConnect += HandleOnConnect;
			socialClient.OnDisconnect += HandleOnDisconnect;
			socialClient.OnReconnectionBegin += HandleOnReconnectionBegin;
			socialClient.OnReconnectionSuccess += HandleOnReconnectionSuccess;
			socialClient.OnReconnectionTimeout += HandleOnReconnectionTimeout;
		}
		
		~SgsService()
		{
			socialClient.OnLogicMessageRecived -= HandleOnLogicMessageRecived;
			socialClient.OnConnect -= HandleOnConnect;
			socialClient.OnDisconnect -= HandleOnDisconnect;
			socialClient.OnReconnectionBegin -= HandleOnReconnectionBegin;
			socialClient.OnReconnectionSuccess -= HandleOnReconnectionSuccess;
			socialClient.OnReconnectionTimeout -= HandleOnReconnectionTimeout;
		}
		
		public abstract SgsIdentities Identity { get; }
		
		/// <summary>
		/// Joins by numeric id: the same id fills both id positions of Init, where the other
		/// overload passes a location string in the second.
		/// </summary>
		public virtual void Connect(string host, string ports, int id, string sid, int gid = 1)
		{
			Debug.LogFormat("{0} connect to: gamestate.{1}", Identity, id);
			// Subscribed on each Connect and removed on each Disconnect, so the two calls should
			// be paired one to one.
			socialClient.OnLogicMessageRecived += HandleOnLogicMessageRecived;
			socialClient.Init(host, ports, id, id, sid, gid, true, 10000);
		}
		
		public virtual void Connect(string host, string ports, int id, string location, string sid, int gid = 1)
		{
			Debug.LogFormat("{0} connect to: location.{1}", Identity, location);
			socialClient.OnLogicMessageRecived += HandleOnLogicMessageRecived;
			socialClient.Init(host, ports, id, location, sid, gid, true, 10000);
		}

		public virtual void Disconnect()
		{
			Debug.LogFormat("{0} disconnect", Identity);
			socialClient.Disconnect ();
			// The queue is drained while the logic-message handler is still attached, so anything
			// pending still reaches it; the handler is detached only afterwards.
			socialClient.ProcessMessageQueue ();
			socialClient.OnLogicMessageRecived -= HandleOnLogicMessageRecived;
		}
		
		public void SuspendInactivityTimer()
		{
			socialClient.SuspendInactivityDetector();
		}
		
		public void ResumeInactivityTimer()
		{
			socialClient.ResumeInactivityDetector();
		}
		
		public void PollMessages()
		{
			socialClient.ProcessMessageQueue();
		}

		/// <summary>
		/// A null JSON sends the empty object "{}" as the payload.
		/// </summary>
		public void SendMessage(string messageName, JSON JSON = null)
		{
			var payload = "{}";
			if(JSON != null)payload = JSON.Print(false);
			Debug.Log("Sending:  " + messageName + " " + payload);
			socialClient.SendLogicMessage(messageName, payload);
		}
		
		public void SendMessage(string messageName, string stringParams)
		{
			Debug.Log("Sending:  " + messageName + " " + stringParams);
			socialClient.SendLogicMessage(messageName, stringParams);
		}

		public ConnectionStatuses GetCurrentConnectionStatus()
		{
			return socialClient.ConnectionStatus;
		}
		
		public SimpleConnectionStatuses GetCurrentSimpleConnectionStatus()
		{
			return socialClient.SimpleConnectionStatus;
		}
		
		/// <summary>
		/// True for any positive count, e.g. 3 queued messages gives true and 0 gives false.
		/// </summary>
		public bool AreRemainingMessagesInQueue()
		{
			return socialClient.GetRemainingMessagesCount() > 0;
		}
		
		// SGS callbacks
		
		protected virtual void HandleOnReconnectionTimeout(object sender, ConnectionStatusArgs e)
		{
			// Each lifecycle handler below logs a warning tagged with Identity and then dispatches
			// its signal, so an override that skips base also stops that signal.
			Debug.LogWarningFormat("{0}: {1}", "ReconnectionTimeout", Identity);
			SGSReconnectionTimeoutSignal.Dispatch(this, e);
		}

		protected virtual void HandleOnReconnectionSuccess(object sender, ConnectionStatusArgs e)
		{
			Debug.LogWarningFormat("{0}: {1}", "ReconnectionSuccess", Identity);
			SGSReconnectionSuccessSignal.Dispatch(this, e);
		}

		protected virtual void HandleOnReconnectionBegin(object sender, ConnectionStatusArgs e)
		{
			Debug.LogWarningFormat("{0}: {1}", "ReconnectionBegin", Identity);
			SGSReconnectionBeginSignal.Dispatch(this, e);
		}

		protected virtual void HandleOnDisconnect(object sender, ConnectionStatusArgs e)
		{
			Debug.LogWarningFormat("{0}: {1}", "Disconnect", Identity);
			SGSDisonnectedSignal.Dispatch(this, e);
		}

		protected virtual void HandleOnConnect(object sender, ConnectionStatusArgs e)
		{
			Debug.LogWarningFormat("{0}: {1}", "Connect", Identity);
			SGSConnectedSignal.Dispatch(this, e);
		}

		/// <summary>
		/// The base version only logs the message id and data; it is virtual so a subclass can act
		/// on them.
		/// </summary>
		protected virtual void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
		{
			Debug.Log("Recieved: " + e.MessageId + " : " + e.Data);
		}
	}
}
