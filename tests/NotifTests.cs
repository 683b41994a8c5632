/*
 * Checks in a running scene that the notification hub delivers a value to a handler named after
 * the notification, and stops after removal or destruction.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NotifTests : SceneTest
{
    // A handler named after the notification gets its data; removal and a destroyed
    // observer stop the delivery.
    [Fact]
    public void DispatchesByNameWithDataAndDropsRemovedAndDestroyedObservers()
    {
        HealthBar bar = Bar();
        // Frames run before the dispatch so the bar is set up to receive it.
        Frames();
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE, 40f);
        Frames();
        Assert.Contains(Engine.Drawn, d => d.kind == "Group" && d.rect.width == 80);

        Notif.getInstance().Remove(bar, ApplicationModel.ON_PLAYER_HEALTH_CHANGE);
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE, 10f);
        Frames();
        // Width stays 80 because the removed bar never received the value 10.
        Assert.Contains(Engine.Drawn, d => d.kind == "Group" && d.rect.width == 80);

        Notif.getInstance().Add(bar, ApplicationModel.ON_PLAYER_HEALTH_CHANGE);
        Object.Destroy(bar.gameObject);
        // A frame passes so the destroy completes before the next dispatch.
        Frames();
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE, 10f);
        // After the dispatch the list for this name is empty, so the destroyed bar was dropped.
        Assert.Empty((List<Component>)Notif.getInstance().notifications[ApplicationModel.ON_PLAYER_HEALTH_CHANGE]);
    }
}
