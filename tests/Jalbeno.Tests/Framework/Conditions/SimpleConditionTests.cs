/*
 * Round-trips a SimpleCondition through XmlSerializer and checks that its hide flag, alternate
 * text, rule text and foreground colour come back. It also checks that an unset background colour
 * reads back empty and that the rule function returns true for a plain object.
 */
using System.Drawing;
using System.Xml.Serialization;
using Jalbeno.Framework.Conditions;
using Xunit;

namespace Jalbeno.Tests.Framework.Conditions;

public class SimpleConditionTests
{
    [Fact]
    public void StoredConditionKeepsItsFormatAndAnUnsetColourStaysEmpty()
    {
        // Plan contents store their conditions as XML; PlanService drops empty colours after reading them back.
        var condition = new SimpleCondition
        {
            Hide = true, AlternateText = "-", UseForeColor = true, ForeColor = Color.Red,
            Rule = new ConditionRule { SearchText = "Probe" }
        };
        // One serializer both writes and reads, so the XML text in between stands for what a plan
        // content stores.
        var serializer = new XmlSerializer(typeof(SimpleCondition));
        var text = new StringWriter();
        serializer.Serialize(text, condition);

        var read = (SimpleCondition)serializer.Deserialize(new StringReader(text.ToString()))!;

        Assert.True(read.Hide);
        Assert.Equal("-", read.AlternateText);
        Assert.Equal("Probe", read.Rule.SearchText);
        Assert.True(read.ForeColor.ARGBEquals(Color.Red));
        Assert.True(read.BackColor.IsEmptyColor());
        Assert.True(read.ObjectRuleFunc(new object()));
    }
}
