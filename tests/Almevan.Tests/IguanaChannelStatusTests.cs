using Almevan.Connectors.Iguana.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    public class IguanaChannelStatusTests
    {
        /// <summary>
        /// A status tooltip of Iguana's dashboard gives the end point's type (by display name), its mapper and its properties.
        /// </summary>
        [Fact]
        public void ChannelEndPointStatus_ReadsTypeMapperAndPropertiesOfTooltip()
        {
            var status = new ChannelEndPointStatus("<table class=\"ComponentToolTip\"><tr><th>Source: From File<tr><td><a href=\"/mapper.html?MapperGuid=M1&Channel=A\">Edit</a><tr><th>Port<td>6000<tr><th>Connection Timeout<td>30<tr></table>");

            Assert.Equal(FromChannelType.FromFile, status.FromChannelType);
            Assert.Equal("M1", status.MapperGuid);
            Assert.Equal("6000", status.GetProperty(ChannelStatusPropertyType.Port));
            Assert.Equal("30", status.GetProperty(ChannelStatusPropertyType.ConnectionTimeout));
        }

        /// <summary>
        /// A tooltip written with closing tags gives the same type, mapper and properties.
        /// </summary>
        [Fact]
        public void ChannelEndPointStatus_TooltipWithClosingTags_ReadsTypeMapperAndProperties()
        {
            var status = new ChannelEndPointStatus("<table class=\"ComponentToolTip\"><tr><th>Source: From File</th></tr><tr><td><a href=\"/mapper.html?MapperGuid=M1&Channel=A\">Edit</a></td></tr><tr><th>Port</th><td>6000</td></tr></table>");

            Assert.Equal(FromChannelType.FromFile, status.FromChannelType);
            Assert.Equal("M1", status.MapperGuid);
            Assert.Equal("6000", status.GetProperty(ChannelStatusPropertyType.Port));
        }

        /// <summary>
        /// A tooltip whose link is not a mapper's (no MapperGuid) still gives the end point's properties.
        /// </summary>
        [Fact]
        public void ChannelEndPointStatus_LinkWithoutMapper_ReadsPropertiesOfTooltip()
        {
            var status = new ChannelEndPointStatus("<table class=\"ComponentToolTip\"><tr><th>Source: LLP Listener<tr><td><a href=\"/channel.html?Channel=A\">Edit</a><tr><th>Port<td>6000<tr></table>");

            Assert.Null(status.MapperGuid);
            Assert.Equal("6000", status.GetProperty(ChannelStatusPropertyType.Port));
        }
    }
}
