using Xunit;

public class SmokeTests
{
	[Fact]
	public void ChatRequestReachesPeer()
	{
		TestWire.Start();
		using (Peer peer = new Peer())
		{
			Network.a().Chat("hi");
			var (command, body) = peer.Next();
			Assert.Equal(23, command);
			Assert.Equal("hi", body.o());
		}
	}
}
