/*
 * Tests the dual-eye toast overlay and the head-placed message box. BuildToast builds two eye
 * canvases, each holding a panel, a background and a text, then attaches ToastUI. The toast tests
 * push strings onto the static UIToastQueue and advance Engine time, checking visibility and alpha
 * as they go. The box test starts TestApp, poses the head, shows boxes in each style and clicks
 * their buttons while counting callback runs. Parallel runs are turned off, since the queue and
 * _text are static state the tests share.
 */
using System;
using Client.UI.Common;
using Client.UI.Message;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>J15 toasts and boxes: ToastUI (queue, fade, both eyes) and MessageBoxUI (placement, styles, callbacks).</summary>
public class ToastTests
{
    /// <summary>
    /// Holds the right-eye Text. Each BuildToast call overwrites it, so assertions read the most
    /// recently built toast.
    /// </summary>
    static Text _text;

    static GameObject BuildToast()
    {
        var root = new GameObject("ToastUI");
        foreach (var side in new[] { "Left", "Right" })
        {
            var canvas = new GameObject(side + "ToastCanvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            canvas.transform.SetParent(root.transform, false);
            var panel = new GameObject("Panel", typeof(RectTransform));
            panel.transform.SetParent(canvas.transform, false);
            var bg = new GameObject("Background", typeof(RectTransform));
            // The fade test expects the background alpha to equal the text alpha times this 0.8.
            bg.AddComponent<Image>().color = new Color(0, 0, 0, 0.8f);
            bg.transform.SetParent(panel.transform, false);
            var content = new GameObject("Content", typeof(RectTransform));
            var text = content.AddComponent<Text>();
            if (side == "Right") _text = text;
            content.transform.SetParent(panel.transform, false);
        }
        root.AddComponent<ToastUI>();
        return root;
    }

    [Fact]
    public void J15_ToastShowsOnBothEyesFadesAndHidesAfterThreeSeconds()
    {
        Engine.Reset();
        while (UIToastQueue.HasNewMessage()) UIToastQueue.Dequeue();
        var root = BuildToast();
        var left = root.transform.Find("LeftToastCanvas").gameObject;
        var right = root.transform.Find("RightToastCanvas").gameObject;
        // BuildToast never deactivates the canvas, so this checks that ToastUI hides it before any
        // message arrives.
        Assert.False(left.activeSelf);

        UIToastQueue.Enqueue("first");
        UIToastQueue.Enqueue("second");
        Engine.Step(0.1f);
        Assert.True(left.activeSelf && right.activeSelf);
        Assert.Equal("first", _text.text);
        float earlyAlpha = _text.color.a;
        // This brings the toast to about 1.3 s, where the fade-in must be complete.
        Engine.Run(1.2f);
        Assert.True(_text.color.a > earlyAlpha && _text.color.a > 0.99f);
        // This brings it to about 2.95 s, where the toast must still be shown but nearly faded
        // out.
        Engine.Run(1.65f);
        Assert.True(right.activeSelf && _text.color.a < 0.2f);
        // Passing 3 s must hide both eyes, and only the next step may show the queued "second".
        Engine.Step(0.1f);
        Assert.False(left.activeSelf || right.activeSelf);
        Engine.Step(0.1f);
        Assert.Equal("second", _text.text);
        Assert.True(right.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_BoxStandsAlongTheHeadLevelAndRunsEachCallbackOnce()
    {
        TestApp.Start();
        TestApp.Find("CardboardMain").transform.position = new Vector3(1, 2, 3);
        Quaternion head = Quaternion.Euler(20, 40, 30);
        TestApp.Find("CardboardMain/Head").transform.localRotation = head;
        int ok = 0, cancel = 0, confirm = 0;
        MessageBoxUI box = MessageBoxUI.Instance;
        box.ShowConfirmStyle("T", "C", () => confirm++);
        // The expected position is the rig position plus 2.5 units along the head's forward
        // direction.
        Vector3 at = new Vector3(1, 2, 3) + head * Vector3.forward * 2.5f;
        Assert.True((box.transform.position - at).magnitude < 1e-3f);
        Vector3 e = box.transform.rotation.eulerAngles;
        // The head's pitch of 20 and yaw of 40 are kept, but its roll of 30 must come out as zero.
        Assert.True(Math.Abs(e.x - 20) < 0.01f && Math.Abs(e.y - 40) < 0.01f && Math.Abs(e.z) < 0.01f, e.ToString());
        Assert.Equal("C", TestApp.Get<Text>("MessageBoxUI/Content").text);
        Assert.False(TestApp.Find("MessageBoxUI/OKBtn").activeSelf || TestApp.Find("MessageBoxUI/CancelBtn").activeSelf);
        TestApp.Do("click MessageBoxUI/ConfirmBtn");
        // Invoking the button again after the click must not raise confirm above 1.
        TestApp.Get<Button>("MessageBoxUI/ConfirmBtn").onClick.Invoke();
        Assert.False(box.gameObject.activeSelf);
        box.ShowOKCancelStyle("T", "C", () => ok++, () => cancel++);
        Assert.False(TestApp.Find("MessageBoxUI/ConfirmBtn").activeSelf);
        TestApp.Do("click MessageBoxUI/OKBtn");
        // Cancel is invoked after OK has already closed the box, and the totals at the end show it
        // adds nothing.
        TestApp.Get<Button>("MessageBoxUI/CancelBtn").onClick.Invoke();
        box.ShowOKCancelStyle("T", "C", () => ok++, () => cancel++);
        TestApp.Do("click MessageBoxUI/CancelBtn");
        Assert.Equal((1, 1, 1), (ok, cancel, confirm));
        // A box the OK action opens stays shown, with its own callback.
        box.ShowOKCancelStyle("T", "C", () => box.ShowConfirmStyle("T2", "C2", () => confirm++), null);
        TestApp.Do("click MessageBoxUI/OKBtn");
        Assert.True(box.gameObject.activeSelf);
        // This click must run only the second box's callback, taking confirm to 2.
        TestApp.Do("click MessageBoxUI/ConfirmBtn");
        Assert.Equal((1, 1, 2), (ok, cancel, confirm));
        UIToastQueue.Enqueue("t");
        Engine.Step();
        // Each toast canvas must render through the camera for its own eye.
        Assert.Same(TestApp.Get<Camera>("Main Camera Left"), TestApp.Get<Canvas>("LeftToastCanvas").worldCamera);
        Assert.Same(TestApp.Get<Camera>("Main Camera Right"), TestApp.Get<Canvas>("RightToastCanvas").worldCamera);
        TestApp.NoErrors();
    }

    [Fact]
    public void ToastFadesInOverFirstSecondHoldsAndFadesOutOverLast()
    {
        Engine.Reset();
        while (UIToastQueue.HasNewMessage()) UIToastQueue.Dequeue();
        var bg = BuildToast().transform.Find("RightToastCanvas/Panel/Background").GetComponent<Image>();
        UIToastQueue.Enqueue("x");
        // These are the expected alphas after each half-second step. After 3 s the toast must be
        // hidden.
        foreach (float a in new[] { 0, 0.5f, 1, 1, 1, 0.5f })
        {
            Engine.Step(0.5f);
            Assert.Equal(a, _text.color.a, 4);
            Assert.Equal(a * 0.8f, bg.color.a, 4);
        }
        Assert.False(_text.gameObject.activeInHierarchy);
    }
}
