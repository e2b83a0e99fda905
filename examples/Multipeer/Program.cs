// The example of the TELREVIK iOS Native library, run on the stubs/ios device stand-in: two peers in one process.
// Ann advertises with an MCAdvertiserAssistant; Ben browses, finds and invites her; they talk, send a file and part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.MultipeerConnectivity;

static class Program
{
	// stubs/ios only: the user's tap on the system UI
	[DllImport ("__Internal")] static extern bool UP_StandInOnly_tap (string objUuid, string button);

	/// <summary>
	/// Set when a transfer starts and read when it finishes, so the finish handler needs the start
	/// event to have come first.
	/// </summary>
	static NSProgress m_progress;

	/// <summary>
	/// Creates a session for a named peer and prints its state, data and resource events tagged
	/// with that name.
	/// </summary>
	static MCSession Peer (string name)
	{
		var session = new MCSession (new MCPeerID (name));
		session.DidChange += (s, e) => Console.WriteLine ("{0}: {1} is {2}", name, e.peerID.displayName, e.state);
		session.DidReceive += (s, e) => Console.WriteLine ("{0}: {1} says \"{2}\"", name, e.peerID.displayName, Encoding.UTF8.GetString (e.data.bytes));
		session.DidStartReceivingResourceWithName += (s, e) => {
			m_progress = e.progress;
			Console.WriteLine ("{0}: receiving {1} from {2}, {3} ({4})", name, e.resourceName, e.peerID.displayName, m_progress.localizedAdditionalDescription, m_progress.localizedDescription);
		};
		// Prints the received file's text, read through its local URL path.
		session.DidFinishReceivingResourceWithName += (s, e) => Console.WriteLine ("{0}: received {1}, {2} ({3}), at {4}: \"{5}\"", name, e.resourceName,
			m_progress.localizedAdditionalDescription, m_progress.localizedDescription, e.localURL.path, File.ReadAllText (e.localURL.path).Trim ());
		return session;
	}

	static void Main ()
	{
		MCSession ann = Peer ("Ann"), ben = Peer ("Ben");
		// The discovery info carries the room that Ben's Found handler prints.
		var assistant = new MCAdvertiserAssistant ("up-chat", new Dictionary<object, object> { { "room", "lobby" } }, ann);
		assistant.AssitantWillPresentInvitation += (s, e) => Console.WriteLine ("Ann: an invitation is shown");
		assistant.DidDismissInvitation += (s, e) => Console.WriteLine ("Ann: the invitation is dismissed");
		assistant.Start ();

		var browser = new MCNearbyServiceBrowser (ben.myPeerID, "up-chat");
		browser.Found += (s, e) => {
			Console.WriteLine ("Ben: found {0} in room {1}, inviting", e.peerID.displayName, e.info ["room"]);
			// Invites the found peer into Ben's session with no context and a timeout of 30.
			browser.InvitePeer (e.peerID, ben, null, 30);
		};
		browser.StartBrowsing ();
		Console.WriteLine ("Ann: taps Accept");
		// Simulates Ann tapping Accept on the shown invitation. The sends below rely on the peers
		// being connected by then.
		UP_StandInOnly_tap (assistant.Uuid, "Accept");

		// Sends the greeting in reliable mode to every peer in Ben's connected list.
		ben.SendData (new NSData (Encoding.UTF8.GetBytes ("Hello Ann!")), ben.connectedPeers, MCSessionSendDataMode.Reliable, null);

		string file = Path.Combine (Path.GetTempPath (), "notes.txt");
		File.WriteAllText (file, "Meeting at noon in the lobby.\n");
		// Indexing connectedPeers[0] needs Ann to have at least one connected peer. The completion
		// prints the error's description when there is one.
		ann.SendResourceAtURL (new NSURL (file), "notes.txt", (MCPeerID)ann.connectedPeers [0],
			error => Console.WriteLine ("Ann: notes.txt sent{0}", error == null ? "" : ", " + error.localizedDescription));

		// Ben leaves the session once both sends have been issued.
		ben.Disconnect ();
	}
}
