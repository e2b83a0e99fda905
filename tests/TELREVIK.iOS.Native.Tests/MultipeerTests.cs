/*
 * Exercises the MultipeerConnectivity wrappers end to end: sessions, browsers, advertisers, the
 * advertiser assistant, the browser view controller and NSProgress. Session wires each session's
 * state changes and received data into one log, and the tests compare the exact order of its
 * entries. UP_StandInOnly_tap presses a named button on an object with a user interface, found by
 * its Uuid; this is how invitations are accepted or declined and how the browser's Done and Cancel
 * are pressed. Connect chains these steps: an assistant advertises the second session, the first
 * session invites it through a browser, and the invitation is accepted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.MultipeerConnectivity;
using Xunit;

// One class: the device stand-in is one process-wide world, so these run one after another.
public class MultipeerTests
{
	/// <summary>
	/// Returns whether the press did anything: false for Done below the minimum number of peers, or
	/// for a peer the handler hid.
	/// </summary>
	[DllImport ("__Internal")] static extern bool UP_StandInOnly_tap (string objUuid, string button);

	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with an empty log.
	/// </summary>
	readonly List<string> log = new List<string> ();

	MCSession Session (string name)
	{
		var s = new MCSession (new MCPeerID (name));
		// Entries read "a:b=Connected": session a saw peer b change state.
		s.DidChange += (o, e) => log.Add (name + ":" + e.peerID.displayName + "=" + e.state);
		// Entries read "b:a says hi", with the data decoded as UTF-8.
		s.DidReceive += (o, e) => log.Add (name + ":" + e.peerID.displayName + " says " + Encoding.UTF8.GetString (e.data.bytes));
		return s;
	}

	MCAdvertiserAssistant Assistant (string type, MCSession session)
	{
		// One discovery pair, which the browsing tests read back as info["k"].
		var assistant = new MCAdvertiserAssistant (type, new Dictionary<object, object> { { "k", "v" } }, session);
		assistant.AssitantWillPresentInvitation += (o, e) => log.Add ("will present");
		assistant.DidDismissInvitation += (o, e) => log.Add ("dismissed");
		// Started before returning, so invitations to the session are presented.
		assistant.Start ();
		return assistant;
	}

	void Connect (MCSession a, MCSession b, string type)
	{
		var assistant = Assistant (type, b);
		// Invites with no context and a 30-second timeout.
		new MCNearbyServiceBrowser (a.myPeerID, type).InvitePeer (b.myPeerID, a, null, 30);
		Assert.True (UP_StandInOnly_tap (assistant.Uuid, "Accept"));
		assistant.Stop ();
	}

	[Fact]
	public void PeerAndSession ()
	{
		MCSession a = Session ("a"), b = Session ("b");
		Assert.Equal ("a", a.myPeerID.displayName);
		Assert.Equal (MCEncryptionPreference.Required, new MCSession (a.myPeerID, null, MCEncryptionPreference.Required).encryptionPreference);
		Assert.Empty (a.connectedPeers);
		Connect (a, b, "peer-session");
		// Assert.Single returns the only connected peer, which must be b's own MCPeerID object.
		Assert.Same (b.myPeerID, Assert.Single (a.connectedPeers));
		// Cleared so that only the disconnect's entries are compared.
		log.Clear ();
		a.Disconnect ();
		Assert.Empty (b.connectedPeers);
		// Disconnecting notifies both sides, the caller first.
		Assert.Equal (new[] { "a:b=NotConnected", "b:a=NotConnected" }, log);
	}

	[Fact]
	public void AdvertiserWithoutUI ()
	{
		var adv = new MCNearbyServiceAdvertiser (new MCPeerID ("adv"), new Dictionary<object, object> { { "k", "v" } }, "advertiser");
		Assert.Equal ("v", adv.discoveryInfo ["k"]);
		var browser = new MCNearbyServiceBrowser (new MCPeerID ("br"), "advertiser");
		browser.Found += (o, e) => log.Add ("found " + e.peerID.displayName);
		browser.StartBrowsing ();
		// Browsing was started first, so the advertised peer is already reported when
		// StartAdvertisingPeer returns.
		adv.StartAdvertisingPeer ();
		Assert.Equal (new[] { "found adv" }, log);
		adv.StopAdvertisingPeer ();
		NSError error = null;
		var bad = new MCNearbyServiceAdvertiser (adv.myPeerID, null, "Not_A_Type");
		// If this event is not raised, error stays null and reading its code throws.
		bad.DidNotStartAdvertisingPeer += (o, e) => error = e.error;
		bad.StartAdvertisingPeer ();
		Assert.Equal ((int)MCErrorCode.InvalidParameter, error.code);
	}

	[Fact]
	public void BrowseFoundLostInvite ()
	{
		MCSession a = Session ("a"), b = Session ("b");
		var assistant = Assistant ("browse", b);
		var browser = new MCNearbyServiceBrowser (a.myPeerID, "browse");
		// The invitation is sent from inside the Found handler.
		browser.Found += (o, e) => { log.Add ("found " + e.peerID.displayName + " " + e.info ["k"]); browser.InvitePeer (e.peerID, a, null, 30); };
		browser.Lost += (o, e) => log.Add ("lost " + e.peerID.displayName);
		browser.StartBrowsing ();
		Assert.True (UP_StandInOnly_tap (assistant.Uuid, "Decline"));
		assistant.Stop ();
		// Declined: a sees Connecting and then NotConnected, b logs nothing, and stopping the
		// assistant reports b as lost.
		Assert.Equal (new[] { "found b v", "a:b=Connecting", "will present", "dismissed", "a:b=NotConnected", "lost b" }, log);
	}

	[Fact]
	public void AssistantAcceptsInvitation ()
	{
		MCSession a = Session ("a"), b = Session ("b");
		var assistant = Assistant ("assistant", b);
		Assert.Same (b, assistant.session);
		Assert.Equal ("v", assistant.discoveryInfo ["k"]);
		new MCNearbyServiceBrowser (a.myPeerID, "assistant").InvitePeer (b.myPeerID, a, null, 30);
		Assert.True (UP_StandInOnly_tap (assistant.Uuid, "Accept"));
		// a's Connecting comes before the invitation is presented; b connects only after Accept.
		Assert.Equal (new[] { "a:b=Connecting", "will present", "dismissed", "b:a=Connecting", "a:b=Connected", "b:a=Connected" }, log);
		Assert.Same (a.myPeerID, Assert.Single (b.connectedPeers));
	}

	[Fact]
	public void BrowserViewController ()
	{
		var session = Session ("me");
		var vc = new MCBrowserViewController ("browser-vc", session);
		vc.DidFinish += (o, e) => log.Add ("finish");
		vc.WasCancelled += (o, e) => log.Add ("cancel");
		var shown = Assistant ("browser-vc", Session ("shown"));
		// Done is refused while no peer has joined.
		Assert.False (UP_StandInOnly_tap (vc.Uuid, "Done"));
		Assert.True (UP_StandInOnly_tap (vc.Uuid, "shown"));
		UP_StandInOnly_tap (shown.Uuid, "Accept");
		// Peers the handler rejects are not listed, so tapping "hidden" does nothing.
		vc.shouldPresentNearbyHandler = (v, peer, info) => peer.displayName != "hidden";
		Assistant ("browser-vc", Session ("hidden"));
		Assert.False (UP_StandInOnly_tap (vc.Uuid, "hidden"));
		Assert.True (UP_StandInOnly_tap (vc.Uuid, "Done"));
		// With one peer, a minimum of 3 refuses Done, while Cancel still works.
		vc.minimumNumberOfPeers = 3;
		Assert.False (UP_StandInOnly_tap (vc.Uuid, "Done"));
		Assert.True (UP_StandInOnly_tap (vc.Uuid, "Cancel"));
		Assert.Equal (new[] { "finish", "cancel" }, log.Where (l => l == "finish" || l == "cancel"));
	}

	[Fact]
	public void ConnectOutOfBand ()
	{
		MCSession a = Session ("a"), b = Session ("b");
		NSData offer = null;
		// The callback must run before NearbyConnectionData returns, because offer is used on the
		// next line.
		a.NearbyConnectionData (b.myPeerID, (data, error) => offer = data);
		b.ConnectPeer (a.myPeerID, offer);
		Assert.Same (a.myPeerID, Assert.Single (b.connectedPeers));
		b.CancelConnectPeer (a.myPeerID);
		// b, the side that connects, is notified first each time.
		Assert.Equal (new[] { "b:a=Connecting", "a:b=Connecting", "b:a=Connected", "a:b=Connected", "b:a=NotConnected", "a:b=NotConnected" }, log);
		// Data that is not a connection offer connects no one.
		b.ConnectPeer (a.myPeerID, new NSData (new byte[] { 1 }));
		Assert.Empty (b.connectedPeers);
	}

	[Fact]
	public void SendAndReceiveData ()
	{
		MCSession a = Session ("a"), b = Session ("b"), c = Session ("c");
		Connect (a, b, "send-data");
		Assert.True (a.SendData (new NSData (Encoding.UTF8.GetBytes ("hi")), a.connectedPeers, MCSessionSendDataMode.Reliable, null));
		// c is not connected, so the send fails and logs nothing; the last entry is still b's.
		Assert.False (a.SendData (new NSData (new byte[] { 1 }), new object[] { c.myPeerID }, MCSessionSendDataMode.Unreliable, null));
		Assert.Equal ("b:a says hi", log.Last ());
	}

	[Fact]
	public void SendAndReceiveResource ()
	{
		MCSession a = Session ("a"), b = Session ("b");
		Connect (a, b, "send-resource");
		string file = Path.GetTempFileName ();
		// Twelve ASCII characters, written as UTF-8 without a byte-order mark, make the 12 bytes
		// logged as totalUnitCount.
		File.WriteAllText (file, "twelve bytes");
		NSProgress received = null;
		bool cancel = false;
		b.DidStartReceivingResourceWithName += (o, e) => { received = e.progress; log.Add (e.resourceName + " from " + e.peerID.displayName + " " + e.progress.totalUnitCount); if (cancel) received.Cancel (); };
		b.DidFinishReceivingResourceWithName += (o, e) => log.Add (e.error == null ? File.ReadAllText (e.localURL.path) : e.error.localizedDescription);
		NSProgress sent = a.SendResourceAtURL (new NSURL (file), "r.txt", b.myPeerID, error => log.Add ("sent " + (error == null ? 0 : error.code)));
		// Both progresses are complete by the time SendResourceAtURL returns.
		Assert.Equal (12, sent.completedUnitCount);
		Assert.Equal (12, received.completedUnitCount);
		cancel = true;
		a.SendResourceAtURL (new NSURL (file), "r.txt", b.myPeerID, error => log.Add ("sent " + (error == null ? 0 : error.code)));
		// Skip(6) passes over Connect's six entries. The cancelled transfer gives the receiver an
		// error and the sender's handler a nonzero code.
		Assert.Equal (new[] { "r.txt from a 12", "twelve bytes", "sent 0", "r.txt from a 12", "The transfer was cancelled.", "sent 5" }, log.Skip (6));
	}

	[Fact]
	public void Progress ()
	{
		var p = new NSProgress ();
		p.totalUnitCount = 4;
		p.completedUnitCount = 1;
		// One of 4 units is 25%.
		Assert.Equal ("25% completed", p.localizedDescription);
		Assert.Equal ("1 of 4", p.localizedAdditionalDescription);
		p.localizedAdditionalDescription = "one file left";
		Assert.Equal ("one file left", p.localizedAdditionalDescription);
		p.pausable = true;
		// cancellable holds without being set; pausable holds only once it is set.
		Assert.True (p.pausable && p.cancellable && !p.paused && !p.cancelled);
		p.pausingHandler = () => log.Add ("paused");
		p.cancellationHandler = () => log.Add ("cancelled");
		p.Pause ();
		p.Cancel ();
		// A second Cancel does not call the handler again.
		p.Cancel ();
		Assert.True (p.paused && p.cancelled);
		Assert.Equal (new[] { "paused", "cancelled" }, log);
	}

	[Fact]
	public void CapabilityChecks ()
	{
		Assert.True (MCSession.ClassExists && MCBrowserViewController.ClassExists && NSProgress.ClassExists);
		// Selectors are Objective-C names, with each colon marking an argument.
		Assert.True (MCSession.InstancesRespondToSelector ("sendData:toPeers:withMode:error:"));
		Assert.True (MCPeerID.InstancesRespondToSelector ("displayName"));
		Assert.True (MCSession.InstancesRespondToSelector ("initWithPeer:"));
		// A selector the class does not answer gives false.
		Assert.False (NSProgress.InstancesRespondToSelector ("resume"));
	}
}
