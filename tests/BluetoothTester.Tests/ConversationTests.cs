/*
 * Checks that a Message added later to a MessageCollection carries a later Timestamp; the 50 ms
 * pause keeps the two times apart.
 */
using System.Threading;
using WP7ConversationView;
using Xunit;

namespace BluetoothTester.Tests
{
    public class ConversationTests
    {
        [Fact]
        public void EachMessageCarriesTheTimeItWasMade()
        {
            MessageCollection messages = new MessageCollection();
            messages.Add(new Message { Side = MessageSide.Me, Text = "hello" });
            Thread.Sleep(50);
            messages.Add(new Message { Side = MessageSide.You, Text = "hello" });

            Assert.True(messages[1].Timestamp > messages[0].Timestamp);
        }
    }
}
