using UnityEngine;
using Xunit;

public class JointItemTests : Scene
{
    [Fact]
    public void ItemTestTurnsRotationItemToItsLimit()
    {
        RotationItem item = Add<RotationItem>("Boom");
        item.zAxis = true;
        item.actionLimit = new Vector2(-30, 45);
        item.actionTargetTime = 1.5f;
        item.Init();
        ItemTest itemTest = Add<ItemTest>("Test");
        itemTest.item = item;
        itemTest.testRoot = itemTest.transform;

        Run(11);
        Assert.Equal(10, item.GetCurrentValue(), 3);
        Assert.Equal(10, item.itemRoot.localRotation.eulerAngles.z, 3);

        Run(40);
        Assert.Equal(45, item.GetCurrentValue());
        Assert.Equal(45, item.itemRoot.localRotation.eulerAngles.z, 3);
    }
}
