using Client.UI.Common;
using Client.UI.Message;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ToastTests
{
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
        Assert.False(left.activeSelf);

        UIToastQueue.Enqueue("first");
        UIToastQueue.Enqueue("second");
        Engine.Step(0.1f);
        Assert.True(left.activeSelf && right.activeSelf);
        Assert.Equal("first", _text.text);
        float earlyAlpha = _text.color.a;
        Engine.Run(1.2f);
        Assert.True(_text.color.a > earlyAlpha && _text.color.a > 0.99f);
        Engine.Run(1.65f);
        Assert.True(right.activeSelf && _text.color.a < 0.2f);
        Engine.Step(0.1f);
        Assert.False(left.activeSelf || right.activeSelf);
        Engine.Step(0.1f);
        Assert.Equal("second", _text.text);
        Assert.True(right.activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
