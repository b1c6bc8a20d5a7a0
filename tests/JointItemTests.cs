using UnityEngine;
using Xunit;
using static Level;

public class JointItemTests : Scene
{
    [Fact]
    public void ItemTestTurnsRotationItemToItsLimit()
    {
        RotationItem item = Add<RotationItem>("Boom");
        item.zAxis = true;
        item.actionLimit = new Vector2(-30, 45);
        item.actionTargetTime = 1.5f;
        // Rotate gives a local euler z of 340, and Init reads it as -20, which lies inside (-30,
        // 45).
        item.transform.Rotate(0, 0, -20);
        item.Init();
        ItemTest itemTest = Add<ItemTest>("Test");
        itemTest.item = item;
        itemTest.testRoot = itemTest.transform;
        itemTest.rotationSpeed = 90;

        Run(11);
        // -20 plus 50 degrees per second for 0.2 s gives -10, so 10 of the 11 frames moved it. The
        // test root turned 90 × 0.22 = 19.8.
        Assert.Equal(-10, item.GetCurrentValue(), 3);
        // The stored angle stays in [-180, 180), while eulerAngles reports it in [0, 360).
        Assert.Equal(350, item.itemRoot.localRotation.eulerAngles.z, 3);
        Assert.Equal(19.8f, itemTest.testRoot.rotation.eulerAngles.y, 3);

        Run(60);
        Assert.Equal(45, item.GetCurrentValue());
        Assert.Equal(45, item.itemRoot.localRotation.eulerAngles.z, 3);
    }

    static RotationItem AddTurning(float seconds)
    {
        RotationItem item = Add<RotationItem>("Boom");
        item.zAxis = true;
        item.actionLimit = new Vector2(0, 90);
        item.actionTargetTime = seconds;
        item.Init();
        item.BeginAction(1, null);
        return item;
    }

    [Fact]
    public void HydraulicSlidesToItsLimitAndCallsBackAfterItsSubJoints()
    {
        HydraulicItem cylinder = Add<HydraulicItem>("Cylinder");
        cylinder.xAxis = true;
        cylinder.actionLimit = new Vector2(0, 2);
        // A range of 2 over 0.5 s is 4 units per second, so 10 frames reach 0.8.
        cylinder.actionTargetTime = 0.5f;
        RotationItem sub = Add<RotationItem>("Bucket");
        sub.zAxis = true;
        cylinder.subJointItem.Add(new JointItemConfigure { item = sub, targetLimit = new Vector2(0, 90) });
        cylinder.Init();
        sub.Init();
        GameObject finished = null;
        cylinder.BeginAction(1, item => finished = item);

        Run(10);
        Assert.Equal(0.8f, cylinder.transform.localPosition.x, 3);
        Run(20);
        Assert.Equal(2, cylinder.transform.localPosition.x);
        Assert.Equal(0, cylinder.actionDirection);
        // The cylinder stopped at its limit, but the callback waits until its sub joint has
        // reached its target too.
        Assert.Null(finished);
        Run(25);
        Assert.Same(cylinder.gameObject, finished);

        GameData.isStop = true;
        cylinder.BeginAction(-1, null);
        Run(5);
        Assert.Equal(2, cylinder.transform.localPosition.x);
    }

    [Fact]
    public void PlaneHydraulicFacesItsTargetAndRefreshesConnectedItems()
    {
        RotationItem boom = AddTurning(1);
        HydraulicItem cylinder = Add<HydraulicItem>("Cylinder");
        cylinder.xAxis = true;
        cylinder.actionDirection = 1;
        cylinder.itemSupportTarget = Add<Collider>("Target").transform;
        // The target is 5 units away, and with unitLenght 1 the hose's x scale becomes 5.
        cylinder.itemSupportTarget.position = new Vector3(0, 3, 4);
        cylinder.itemSupportRotationTarget = boom;
        LineItem hose = Add<LineItem>("Hose");
        // With the hose inactive, its own update never runs, so the 5 can only come from the
        // cylinder refreshing its connectedItems.
        hose.gameObject.SetActive(false);
        hose.xAxis = true;
        hose.unitLenght = 1;
        hose.targetConnect = cylinder.itemSupportTarget;
        hose.Init();
        cylinder.connectedItems = new JointItem[] { hose };

        Run(2);
        Assert.True(Vector3.Angle(new Vector3(0, 3, 4), cylinder.transform.right) < 0.01f);
        Assert.Equal(5, hose.transform.localScale.x, 3);
    }

    [Fact]
    public void Word3DHydraulicTurnsTowardItsTargetOverFrames()
    {
        RotationItem boom = AddTurning(3);
        HydraulicItem cylinder = Add<HydraulicItem>("Cylinder");
        cylinder.hydraulicType = HydraulicType.Word3D;
        cylinder.xAxis = true;
        cylinder.actionDirection = 1;
        cylinder.itemSupportTarget = Add<Collider>("Target").transform;
        cylinder.itemSupportTarget.position = new Vector3(3, 1, 0);
        cylinder.itemSupportRotationTarget = boom;

        Run(10);
        Assert.Equal(5.5f, cylinder.actionCurrentValue.z, 2);
        Run(60);
        Assert.True(Vector3.Angle(new Vector3(3, 1, 0), cylinder.transform.right) < 1);

        // Readied as the car does, after its boom has turned: it keeps turning about z alone.
        cylinder.transform.localPosition = new Vector3(-1, 1, 0);
        boom.StepAction(1, 0.02f);
        cylinder.Init();
        Assert.True(Vector3.Angle(Vector3.forward, cylinder.transform.forward) < 0.01f);
    }

    [Fact]
    public void LineStretchesToItsTargetOnlyWhileTheRotationItemMoves()
    {
        LineItem line = Add<LineItem>("Line");
        line.yAxis = true;
        line.unitLenght = 2;
        line.actionDirection = 1;
        line.targetConnect = Add<Collider>("Target").transform;
        line.targetConnect.position = new Vector3(8, 0, 0);
        // unitLenght 2 with the target 8 units away gives a y scale of 4, while x and z keep 3 and
        // 5.
        line.transform.localScale = new Vector3(3, 1, 5);
        line.Init();
        line.targetRotationItem = Add<RotationItem>("Boom");

        // While the rotation item has direction 0, the line is not refreshed at all.
        Run(2);
        Assert.Equal(new Vector3(3, 1, 5), line.transform.localScale);
        line.targetRotationItem.BeginAction(1, null);
        Run(1);
        Assert.Equal(new Vector3(3, 4, 5), line.transform.localScale);
        Assert.True(Vector3.Angle(Vector3.right, line.transform.up) < 0.01f);
    }

    [Fact]
    public void HydraulicResetFindsItsTargetSibling()
    {
        Transform arm = new GameObject("Arm").transform;
        Transform target = Add<Collider>("CylinderTarget", arm).transform;
        HydraulicItem cylinder = Add<HydraulicItem>("CylinderRoot", arm);

        // Adding the component alone fills both fields: the root with its own transform, the
        // target with the sibling.
        Assert.Same(cylinder.transform, cylinder.itemSupportRoot);
        Assert.Same(target, cylinder.itemSupportTarget);
    }
}
