/*
 * Checks the program's connection path over real loopback sockets. Main.Open connects to the
 * address in server.txt, and frames the session receives reach the handler only when Update is
 * called. A lost or refused connection sends the UI back to the login screen. Main.Start is
 * expected to fail in a type initializer before any session exists.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The start (behind the expiry check) and the session that carries the server's frames to the handler.
public class StartTests
{
	private static void SendFrame(Socket socket, ItemInfo msg)
	{
		byte[] payload = msg.GetPacket().ToArray();
		// A frame is the command byte, a big-endian int32 payload length, then the payload. An
		// empty payload gives a 5-byte frame.
		byte[] frame = new byte[5 + payload.Length];
		frame[0] = (byte)msg.command;
		BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(1), payload.Length);
		payload.CopyTo(frame, 5);
		socket.Send(frame);
	}

	// -28 / 36: the server names the zone the player is in.
	private static ItemInfo Zone(sbyte id)
	{
		return TestWire.Msg(-28, w => { w.WriteByte(36); w.WriteByte(id); });
	}

	[Fact]
	public void StartConnectsToTheSettingAndAppliesTheFirstFrameOnUpdate()
	{
		string[] server = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "server.txt"));
		// The first line of server.txt is the IP and the second the port, so the listener binds
		// the endpoint Main.Open connects to.
		TcpListener listener = new TcpListener(IPAddress.Parse(server[0].Trim()), int.Parse(server[1].Trim()));
		listener.Start();
		try
		{
			Main main = new Main();
			main.Open();
			Assert.True(SpinWait.SpinUntil(listener.Pending, 5000));
			using (Socket socket = listener.AcceptSocket())
			{
				// Session.Current is expected to point at the new session once it has connected.
				Assert.True(SpinWait.SpinUntil(() => Session.Current == main.session, 5000));
				WorldScene.TargetNpcTemplateId = 0;
				SendFrame(socket, Zone(7));
				// The frame is only applied inside Update, so each spin calls it.
				Assert.True(SpinWait.SpinUntil(() => { main.session.Update(); return WorldScene.TargetNpcTemplateId == 7; }, 5000));
			}
			// Closing the socket at the end of using is expected to move Session.Current away from
			// this session.
			Assert.True(SpinWait.SpinUntil(() => Session.Current != main.session, 5000));
		}
		finally
		{
			listener.Stop();
		}
	}

	[Fact]
	public void FramesAreHandedInOrderOnlyOnUpdate()
	{
		TestWire.Start();
		using (Peer peer = new Peer())
		{
			WorldScene.TargetNpcTemplateId = 0;
			PlayerCharacter.k().cStamina = 0;
			peer.Send(Zone(1));
			peer.Send(TestWire.Msg(-68, w => w.WriteShort(40)));
			peer.Send(Zone(2));
			Thread.Sleep(300);
			// After 300 ms without Update, none of the three frames may have changed state.
			Assert.Equal(0, WorldScene.TargetNpcTemplateId);
			// Zone 2 came last and wins. Stamina 40 from the -68 sent between the zones is also
			// applied, so Update hands frames in the order they were sent.
			Assert.True(SpinWait.SpinUntil(() => { peer.Session.Update(); return WorldScene.TargetNpcTemplateId == 2; }, 5000));
			Assert.Equal(40, PlayerCharacter.k().cStamina);
		}
	}

	[Fact]
	public void LostOrRefusedConnectionReturnsToTheLoginScreen()
	{
		TestWire.Start();
		CharacterPacketHandler.IsSyncing = false;
		Peer peer = new Peer();
		// IsSyncing is expected to turn on once the connected session is updated.
		Assert.True(SpinWait.SpinUntil(() => { peer.Session.Update(); return CharacterPacketHandler.IsSyncing; }, 5000));
		UiManager.bnw = WorldScene.GetInstance();
		peer.Dispose();
		// After the peer closes, Update is expected to switch the screen to the login scene and
		// clear IsSyncing.
		Assert.True(SpinWait.SpinUntil(() => { peer.Session.Update(); return UiManager.bnw is NetworkState; }, 5000));
		Assert.False(CharacterPacketHandler.IsSyncing);
		Assert.Same(UiManager.loginScene, UiManager.bnw);

		// Port 0 gets a free port, and stopping the listener leaves nothing on it, so the connect
		// below is refused.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		Session refused = new Session(CharacterPacketHandler.GetFirstInstance());
		UiManager.bnw = WorldScene.GetInstance();
		CharacterPacketHandler.IsSyncing = true;
		refused.Connect("127.0.0.1", port);
		Assert.True(SpinWait.SpinUntil(() => { refused.Update(); return UiManager.bnw is NetworkState; }, 5000));
		Assert.False(CharacterPacketHandler.IsSyncing);
	}

	[Fact]
	public void TheExpiryCheckStopsTheStart()
	{
		Main main = new Main();
		// Start is expected to throw from a type initializer with a DivideByZeroException inside,
		// and main.session stays null.
		TypeInitializationException e = Assert.Throws<TypeInitializationException>(() => main.Start());
		Assert.IsType<DivideByZeroException>(e.InnerException);
		Assert.Null(main.session);
	}
}
