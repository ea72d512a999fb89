using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Client;
using Common.Client.Models;
using Xunit;
using 얢;

namespace CommonClient.Tests
{
    public class MessagingTests : IDisposable
    {
        private const int Sequence = 65413;
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "messaging_" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly List<string> received = new List<string>();

        public void Dispose()
        {
            received.ForEach(File.Delete);
            Directory.Delete(dir, true);
        }

        private string Write(string name, int size)
        {
            var data = new byte[size];
            new Random(size).NextBytes(data);
            var path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        [Fact]
        public void ChatManagerKeepsChatsAddsTranslationsToKnownOnesAndClears()
        {
            var log = new List<string>();
            var chats = new ChatManager(log.Add);
            var chat = new 얿 { Id = Guid.NewGuid(), Text = "hello" };

            Assert.True(chats.Add(chat, true));
            Assert.False(chats.Add(new 얿 { Id = chat.Id, Text = "again" }, false));
            Assert.True(chats.AddTranslation(new 엸 { Id = chat.Id, Text = "hallo", EnglishLanguageName = "German" }));
            Assert.False(chats.AddTranslation(new 엸 { Id = chat.Id, Text = "servus", EnglishLanguageName = "German" }));
            Assert.Equal("hallo", chats.ChatItems[chat.Id].TranslatedText["German"]);
            Assert.Empty(log);

            Assert.False(chats.AddTranslation(new 엸 { Id = Guid.NewGuid(), Text = "hola", EnglishLanguageName = "Spanish" }));
            Assert.Single(log);
            Assert.Single(chats.ChatItems);

            var session = chats.SessionId;
            chats.Clear();
            Assert.Empty(chats.ChatItems);
            Assert.NotEqual(session, chats.SessionId);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3 * Sequence)]
        [InlineData(2 * Sequence + 1000)]
        public void ClipboardFileIsRestoredFromItsSequencesInAnyOrder(int size)
        {
            var path = Write("clip.bin", size);
            var packets = new ClipboardContent(Guid.NewGuid(), path, ClipboardContentType.Image).GetSequences().ToList();
            Assert.Equal(Math.Max(1, (size + Sequence - 1) / Sequence), packets.Count);

            // Last first, then the rest in order.
            packets = packets.OrderBy(p => (p.SequenceNumber + 1) % packets.Count).ToList();
            var copy = new ClipboardContent(packets[0]);
            received.Add(copy.FilePath);
            foreach (var packet in packets.Skip(1))
            {
                Assert.False(copy.IsRestored);
                copy.AddSequence(packet);
            }

            Assert.True(copy.IsRestored);
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(copy.FilePath));
        }

        public static TheoryData<Action<얘>> Faults => new TheoryData<Action<얘>>
        {
            p => p.ContentLength--, p => p.ContentTotalSequenceNumber++, p => p.ContentId = Guid.NewGuid(),
            p => p.RequestId = Guid.NewGuid(), p => p.TotalSequenceNumber++, p => p.ContentType = ClipboardContentType.Image,
            p => p.SequenceNumber = 3, p => p.SequenceNumber = -1, p => p.SequenceLength = p.SequenceData.Length + 1,
        };

        [Theory]
        [MemberData(nameof(Faults))]
        public void APacketThatDisagreesIsRefused(Action<얘> fault)
        {
            var packets = new ClipboardContent(Guid.NewGuid(), Write("clip.bin", 2 * Sequence + 1000), ClipboardContentType.Text).GetSequences().ToList();
            var copy = new ClipboardContent(packets[0]);
            received.Add(copy.FilePath);
            fault(packets[2]);

            Assert.Throws<InvalidOperationException>(() => copy.AddSequence(packets[2]));
            copy.ContentStream.Dispose();
        }

        [Fact]
        public void AFirstPacketLongerThanItsSequencesIsRefused()
        {
            var packet = new ClipboardContent(Guid.NewGuid(), Write("clip.bin", 2 * Sequence + 1000), ClipboardContentType.Text).GetSequences().First();
            packet.ContentTotalSequenceNumber = 2;
            Assert.Throws<InvalidOperationException>(() => new ClipboardContent(packet));
        }

        private record Command(UploadAction Action, int Id, long Length, string Name);
        private record Chunk(int Id, int Number, byte[] Data);

        private sealed class Upload
        {
            public readonly MemoryStream Stream = new MemoryStream();
            public readonly ConcurrentQueue<string> Notices = new(), Errors = new();
            public readonly ConcurrentQueue<int> Progress = new();
            public readonly UploadInfo Info;

            public Upload(Stream stream, bool cancel, params string[] files)
            {
                var handler = new SocketMessageHandler(stream ?? Stream);
                handler.MessageSource.SourceMessageWritten += (m, _) => Notices.Enqueue(m.Text);
                Info = new UploadInfo(handler, files.ToList(), Errors.Enqueue) { ShowUploadProgress = Progress.Enqueue };
                if (cancel) Info.CancelUpload();
                Info.BeginUploadFiles();
                Assert.True(SpinWait.SpinUntil(() => !Info.IsBusy, 10000));
            }

            // [byte type][int32 length][payload]
            public List<object> Decode()
            {
                var messages = new List<object>();
                var reader = new BinaryReader(new MemoryStream(Stream.ToArray()));
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    var type = (MessageType)reader.ReadByte();
                    var body = new BinaryReader(new MemoryStream(reader.ReadBytes(reader.ReadInt32())));
                    messages.Add(type == MessageType.UploadCommand
                        ? new Command((UploadAction)body.ReadByte(), body.ReadInt32(), body.ReadInt64(), body.ReadString())
                        : new Chunk(body.ReadInt32(), body.ReadInt32(), body.ReadBytes(body.ReadInt32())));
                }
                return messages;
            }
        }

        private static string Notice(string key, string subject) => Localization.GetString(Resources.UploadInfoResourceSet, key) + " " + subject;

        [Fact]
        public void UploadSendsEachFileAsCommandChunksAndNotices()
        {
            var files = new[] { Write("big.bin", 2 * 65518 + 100), Write("empty.bin", 0) };
            var upload = new Upload(null, false, files);
            var messages = upload.Decode();

            foreach (var file in files)
            {
                var name = Path.GetFileName(file);
                var send = messages.OfType<Command>().Single(c => c.Name == name);
                Assert.Equal((UploadAction.Send, new FileInfo(file).Length), (send.Action, send.Length));
                var own = messages.OfType<Chunk>().Where(c => c.Id == send.Id).ToList();
                Assert.Equal(Enumerable.Range(1, Math.Max(1, own.Count)), own.Select(c => c.Number));
                Assert.Equal(File.ReadAllBytes(file), own.SelectMany(c => c.Data));
                Assert.Contains(Notice(Resources.UploadInfoStarted, file), upload.Notices);
                Assert.Contains(Notice(Resources.UploadInfoCompleted, name), upload.Notices);
            }
            Assert.Equal(6, messages.Count);
            Assert.Equal(4, upload.Notices.Count);
            Assert.Equal(100, upload.Progress.Max());
            Assert.Empty(upload.Errors);
        }

        [Fact]
        public void CancelledUploadSendsTheCancelCommandAndNotice()
        {
            var file = Write("big.bin", 2 * 65518 + 100);
            var upload = new Upload(null, true, file);
            var commands = upload.Decode().Cast<Command>().ToList();

            Assert.Equal(new[] { UploadAction.Send, UploadAction.Cancel }, commands.Select(c => c.Action));
            Assert.Equal(commands[0].Id, commands[1].Id);
            Assert.Equal(new[] { Notice(Resources.UploadInfoStarted, file), Notice(Resources.UploadInfoCancelled, "big.bin") }, upload.Notices);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AFailedFileGoesToShowUploadErrorAndTheUploadEnds(bool missing)
        {
            var file = missing ? Path.Combine(dir, "missing.bin") : Write("small.bin", 10);
            var upload = new Upload(missing ? null : new MemoryStream(new byte[0], false), false, file);
            Assert.Contains(file, Assert.Single(upload.Errors));
        }
    }
}
