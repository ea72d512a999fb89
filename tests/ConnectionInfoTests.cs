using System;
using Common.Client;
using Xunit;
using Role = Common.Client.ConnectionInfo.ConnectionRole;

namespace CommonClient.Tests
{
    public class ConnectionInfoTests
    {
        [Fact]
        public void SessionLinkGivesHostPortRoleRoomAndDisplayName()
        {
            Assert.True(ConnectionInfo.FromArgs(new[] { "remotesupport://relay.test:8443/viewer/room42", "Alice" }, out var info));
            Assert.Equal("relay.test", info.RelayHostname);
            Assert.Equal(8443, info.Port);
            Assert.Equal(Role.Viewer, info.Role);
            Assert.Equal("room42", info.RoomId);
            Assert.Equal("Alice", info.DisplayName);
        }

        [Fact]
        public void FivePartLinkSetsUserIdAndHostWithoutPortKeeps443()
        {
            Assert.True(ConnectionInfo.FromArgs(new[] { "remotesupport://relay.test/sharer/room7/17/extra" }, out var info));
            Assert.Equal("relay.test", info.RelayHostname);
            Assert.Equal(443, info.Port);
            Assert.Equal(17, info.UserId);
            Assert.Equal(Role.Sharer, info.Role);
            Assert.Equal("room7", info.RoomId);
        }

        [Theory]
        [InlineData("commandsender", Role.CommandSender)]
        [InlineData("unattendedsharer", Role.UnattendedSharer)]
        [InlineData("nobody", Role.Undefined)]
        public void RoleNamesMapToTheirRoles(string name, Role role)
        {
            Assert.True(ConnectionInfo.FromArgs(new[] { $"remotesupport://relay.test/{name}/room1", "Alice" }, out var info));
            Assert.Equal(role, info.Role);
            // An unattended sharer is always shown by machine name, never by the given name.
            Assert.Equal(role == Role.UnattendedSharer, info.DisplayName.StartsWith(Environment.MachineName + " ("));
        }

        [Fact]
        public void MalformedLinksAreRefused()
        {
            string[][] refused =
            {
                new[] { "remotesupport://relay.test/viewer/room42/" },
                new[] { "remotesupport://relay.test//room42" },
                new[] { "remotesupport:///viewer/room42" },
                new[] { "remotesupport://relay.test/viewer/" },
                Array.Empty<string>(),
                new[] { "ms-rd:subscribe?url=relay.test/viewer/room42" },
            };
            foreach (var args in refused)
                Assert.False(ConnectionInfo.FromArgs(args, out _), string.Join(" ", args));
        }
    }
}
