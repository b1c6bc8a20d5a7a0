using UnityEngine;
using Xunit;

public class ExtensionMethodTests
{
    [Fact]
    public void FloatEquleIsStrictAtThePrecision()
    {
        Assert.True(ExtensionMethod.FloatEqule(1, 1.00005f));
        // A difference exactly equal to FloatPrecision already counts as unequal.
        Assert.False(ExtensionMethod.FloatEqule(0, ExtensionMethod.FloatPrecision));
    }

    [Fact]
    public void AnglesRepeatIntoTheirRanges()
    {
        // The range is [-180, 180): 180 becomes -180, 190 becomes -170 and -190 becomes 170.
        Assert.Equal(new Vector3(-170, -180, 170), ExtensionMethod.RepeatVectorBy180(new Vector3(190, 180, -190)));
        Assert.Equal(new Vector3(330, 0, 40), ExtensionMethod.RepeatVectorBy360(new Vector3(-30, 360, 400)));
    }

    [Fact]
    public void TimeStringsFoldHoursAndAppendFractions()
    {
        // 3725 s is 62 min 5 s. The short form keeps minutes past 60, while the long form splits
        // out 1 h.
        Assert.Equal("62:05", ExtensionMethod.GetTimeTypeString(3725));
        Assert.Equal("01:02:05", ExtensionMethod.GetTimeTypeString(3725, longType: true));
        Assert.Equal("00:05.46", ExtensionMethod.GetTimeTypeString(5.456f, decimalLength: 2));
    }

    [Fact]
    public void LongPathsKeepTheirFirstAndLastTwoSegments()
    {
        // Six segments shrink to the first one, "...", and the last two. Four or fewer stay whole,
        // however long they are.
        Assert.Equal("Assets/.../Items/HydraulicItem.cs", ExtensionMethod.GetShortProjectPath("Assets/Scripts/Gameplay/Levels/Items/HydraulicItem.cs"));
        Assert.Equal("Assets/Scripts/HydraulicItem.cs", ExtensionMethod.GetShortProjectPath("Assets/Scripts/HydraulicItem.cs"));
        string fourSegments = "Assets/ScriptsOfTheExcavatorLevel/GameplayAndItems/HydraulicItem.cs";
        Assert.Equal(fourSegments, ExtensionMethod.GetShortProjectPath(fourSegments));
    }

    [Fact]
    public void MoveTowardsStepsThenSnaps()
    {
        Assert.Equal(0.3f, ExtensionMethod.MoveTowards(0, 1, 0.3f));
        Assert.Equal(0.7f, ExtensionMethod.MoveTowards(1, 0, 0.3f));
        // 0.9 + 0.3 would overshoot, so the result stops at the target 1.
        Assert.Equal(1, ExtensionMethod.MoveTowards(0.9f, 1, 0.3f));
    }
}
