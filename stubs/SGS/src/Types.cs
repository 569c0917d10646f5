// Stand-in for the SGS client library's status, event-argument and logger types, for running the game outside its vendor's client.
using System;

namespace Gamedesire.SGS.Applogic
{
	public enum ConnectionStatuses { NOT_INITIALIZED, CONNECTING, AUTHENTICATED, RECONNECTING, DISCONNECTED }

	// The game names these states in two spellings; each pair is one state.
	public enum SimpleConnectionStatuses
	{
		NOT_INITIALIZED, Ready, RECONNECTING, Disconnecting, Disconnected,
		CONNECTED = Ready, DISCONNECTED = Disconnected, NOT_CONNECTED = Disconnected
	}

	public interface ILoggerChannel
	{
		void Print(string msg);
	}
}

namespace Gamedesire.SGS.Events
{
	using Gamedesire.SGS.Applogic;

	public class ConnectionStatusArgs : EventArgs
	{
		internal ConnectionStatusArgs(SimpleConnectionStatuses simpleStatus, string reason)
		{
			SimpleStatus = simpleStatus;
			Reason = reason;
		}

		public SimpleConnectionStatuses SimpleStatus { get; }
		public string Reason { get; }
	}

	public class LogicMsgArgs : EventArgs
	{
		internal LogicMsgArgs(string messageId, string data)
		{
			MessageId = messageId;
			Data = data;
		}

		public string MessageId { get; }
		public string Data { get; }
	}
}

namespace Gamedesire.SGS.Applogic.MessageArgs.LogMessageArgs
{
	using Gamedesire.SGS.Applogic;

	internal static class Log
	{
		internal static void Write(ILoggerChannel channel, string msg)
		{
			channel?.Print("[SGS] " + msg);
		}
	}
}

namespace Gamedesire.SGS.Services
{
	// Tells when nothing has come from the server for too long; suspended, it never does.
	internal class InactivityDetector
	{
		long lastTicks = Environment.TickCount64;
		volatile bool suspended;

		internal void Touch() { lastTicks = Environment.TickCount64; }
		internal void Suspend() { suspended = true; }
		internal void Resume() { Touch(); suspended = false; }
		internal bool IsInactive(int ms) { return !suspended && Environment.TickCount64 - lastTicks > ms; }
	}
}
