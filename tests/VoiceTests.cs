/*
 * Each test resets Engine, sets its microphone list and builds the panel, then advances time with
 * Engine.RunFrames (frame count, seconds per frame) and clicks buttons with Pointer.Click. It then
 * checks button states, label texts, clip timing, child visibility and layout. Parts are found by
 * hierarchy path under _panel, so these tests depend on the panel's child names.
 */
using System;
using System.IO;
using System.Linq;
using MeldeLor.UI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The voice recording panel from its creator: VoiceRecorder, VoiceDeviceSelector, VoiceTimeline, TimeRuler
// and VoiceFunc over the microphone the host plugs in (Engine.MicrophoneDevices), played frame by frame.
public class VoiceTests
{
    /// <summary>
    /// Set by Panel. Part and Button read it, so each test must call Panel first.
    /// </summary>
    private GameObject _panel;

    public VoiceTests()
    {
        // Engine holds static device and frame state, and xUnit builds a new instance per test, so
        // each test starts clean.
        Engine.Reset();
    }

    // A panel (with a microphone when a device is named) after its first frame.
    private VoiceRecorder Panel(string device)
    {
        Engine.MicrophoneDevices = device == null ? new string[0] : new[] { device };
        _panel = new VoiceRecordCreator().Create();
        // One frame lets the components run their startup before anything is inspected.
        Engine.RunFrames(1);
        return _panel.GetComponent<VoiceRecorder>();
    }

    private Transform Part(string path) => _panel.transform.Find(path);

    private Selectable Button(string name) => Part("Bottom/BottomOperate/" + name).GetComponent<Selectable>();

    private string Label => Button("Record").GetComponentInChildren<Text>().text;

    private void Press(string name) => Pointer.Click(Button(name).gameObject);

    private bool[] Interactable(params string[] names) => names.Select(n => Button(n).interactable).ToArray();

    [Fact]
    public void WithoutMicrophoneTheButtonsAreOffUntilOneIsPluggedIn()
    {
        var recorder = Panel(null);
        // Five frames of 0.25 s are 1.25 s without a device. The panel then picks up the device
        // plugged in afterwards within the next five frames.
        Engine.RunFrames(5, 0.25f);
        var all = new[] { "Play", "Record", "Delete", "Confirm", "Save" };
        Assert.Null(recorder.VoiceClip);
        Assert.All(Interactable(all), Assert.False);
        Assert.Equal("麦克风未连接", Part("Bottom/BottomTips/Tips").GetComponent<Text>().text);
        Engine.MicrophoneDevices = new[] { "Mic" };
        Engine.RunFrames(5, 0.25f);
        Assert.All(Interactable(all), Assert.True);
        Assert.Equal("", Part("Bottom/BottomTips/Tips").GetComponent<Text>().text);
    }

    [Fact]
    public void RecordPausePlayAndSaveTheRecording()
    {
        var clip = Panel("Mic").VoiceClip;
        var func = _panel.GetComponent<VoiceFunc>();
        Assert.Equal("录音", Label);
        Press("Record");
        Assert.Equal(("暂停", true), (Label, clip.IsRecording));
        Assert.All(Interactable("Play", "Delete", "Save", "Confirm"), Assert.False);
        // Eight frames of 0.25 s give the 2 s Total checked below.
        Engine.RunFrames(8, 0.25f);
        Press("Record");
        Assert.Equal(("继续", false), (Label, clip.IsRecording));
        Assert.All(Interactable("Play", "Delete", "Save", "Confirm"), Assert.True);
        Assert.InRange(clip.Total, 1.99f, 2.01f);
        // Two paused frames add nothing and five recording frames add 1.25 s, so Total is 2 + 1.25
        // = 3.25.
        Engine.RunFrames(2, 0.25f);
        Press("Record");
        Engine.RunFrames(5, 0.25f);
        Press("Record");
        Engine.RunFrames(1);
        Assert.InRange(clip.Total, 3.24f, 3.26f);
        // The timeline shows the recorded time, one level bar per eighth of a second and the head at its end.
        Assert.Equal("00:00:03", Part("Bottom/BottomTime/Time").GetComponent<Text>().text);
        var visual = Part("VisualView/VoiceVisual");
        // 3.25 s at one bar per 0.125 s gives 26 active bars.
        Assert.Equal(26, visual.Cast<Transform>().Count(t => t.name.StartsWith("Prefab") && t.gameObject.activeSelf));
        // The ruler spreads 80 lines over 365 units with 8 lines per second, so each second is
        // 36.5 units, and 3.25 × 36.5 = 118.625.
        Assert.InRange(((RectTransform)visual.Find("PlayHead")).anchoredPosition.x, 118f, 119f);

        Press("Play");
        // Play restarts from 0 and locks Record while playing.
        Assert.Equal((0f, false), (clip.PlayHead, Button("Record").interactable));
        Engine.RunFrames(4, 0.25f);
        Assert.Equal(1f, clip.PlayHead);
        Assert.Equal("00:00:01", Part("Bottom/BottomTime/Time").GetComponent<Text>().text);
        // Twenty more frames are 5 s, past the 3.25 s clip, so the head stops at Total.
        Engine.RunFrames(20, 0.25f);
        Assert.Equal(clip.Total, clip.PlayHead);
        Press("Play");
        Assert.True(Button("Record").interactable);

        string saved = null, folder = Path.Combine(Path.GetTempPath(), "VoiceTests");
        func.OnSaveFinish = path => saved = path;
        // Without SaveAsPath, Save changes nothing and the label stays as it was after pausing.
        Press("Save");
        Assert.Equal("继续", Label);
        func.SaveAsPath = folder;
        Press("Save");
        Assert.Equal("录音", Label);
        // The save callback runs only on the next frame, not during the click.
        Assert.Null(saved);
        Engine.RunFrames(1);
        Assert.Equal(Path.Combine(folder, clip.ClipName), saved);
        byte[] wav = File.ReadAllBytes(saved);
        Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
        // The file is a 44-byte header plus two bytes per sample at 44100 Hz. For 3.25 s that is
        // 143325 samples, giving 44 + 286650 = 286694 bytes.
        Assert.Equal(44 + (int)Math.Round(clip.Total * 44100) * 2, wav.Length);
        File.Delete(saved);
    }

    [Fact]
    public void ConfirmKeepsTheRecordingAndDeleteRemovesIt()
    {
        var recorder = Panel("Mic");
        var clip = recorder.VoiceClip;
        Press("Record");
        Engine.RunFrames(4, 0.25f);
        Press("Record");
        // The path is taken before Confirm, which writes the clip under StoragePath and
        // uninitialises it.
        string file = Path.Combine(recorder.StoragePath, clip.ClipName);
        Press("Confirm");
        Assert.Equal(("录音", false), (Label, clip.IsInitialized));
        Assert.True(File.Exists(file));
        Press("Delete");
        Assert.False(File.Exists(file));
        Assert.True(Button("Record").interactable);
        // The next recording starts afresh.
        Press("Record");
        Engine.RunFrames(2, 0.25f);
        Press("Record");
        // Two frames give 0.5 s, not 1.5 s, so the earlier second was dropped.
        Assert.InRange(clip.Total, 0.49f, 0.51f);
    }

    [Fact]
    public void EachStyleShowsItsParts()
    {
        var recorder = Panel("Mic");
        var parts = new[] { "VisualView", "VisualView/TimeLine", "Bottom/BottomTime", "Bottom/BottomTips", "Bottom/PureModeTime",
            "Bottom/PureModeMic", "Bottom/BottomOperate/Delete", "Bottom/BottomOperate/Save" };
        // Builds one character per entry of parts, in that order: "1" if active, "0" if not.
        Func<string> shown = () => string.Concat(parts.Select(p => Part(p).gameObject.activeSelf ? "1" : "0"));
        // The freshly built panel shows the same parts as RecordStyle.Full.
        Assert.Equal("11110011", shown());
        var expected = new[] { (RecordStyle.Base, "11110000"), (RecordStyle.WithoutRule, "10110011"),
            (RecordStyle.Simply, "01001111"), (RecordStyle.Full, "11110011") };
        foreach (var (style, flags) in expected)
        {
            recorder.Style = style;
            Assert.Equal(flags, shown());
        }
    }

    [Fact]
    public void RulerLabelsTheSecondsInViewAndFollowsResizes()
    {
        Panel("Mic");
        var timeLine = Part("VisualView/TimeLine");
        var lines = timeLine.Cast<Transform>().Where(t => t.gameObject.activeSelf).Cast<RectTransform>().ToList();
        // Of the 80 active lines, the ones 20 tall carry the second labels 00:01 to 00:10.
        Assert.Equal(80, lines.Count);
        var labels = lines.Where(l => l.sizeDelta.y == 20).Select(l => l.GetComponentInChildren<Text>().text);
        Assert.Equal(Enumerable.Range(1, 10).Select(s => "00:" + s.ToString("00")), labels);
        Assert.Equal(365f / 80 * 7, lines[7].anchoredPosition.x, 3);

        // Recording past the view moves its start on; the labels follow.
        Press("Record");
        Engine.RunFrames(50, 0.25f);
        Assert.Equal(3f, _panel.GetComponent<VoiceTimeline>().StartTime);
        Assert.Equal("00:04", lines[7].GetComponentInChildren<Text>().text);

        (float w, float h) size = default;
        _panel.GetComponent<TimeRuler>().OnSizeChange = (w, h) => size = (w, h);
        ((RectTransform)_panel.transform).sizeDelta = new Vector2(565, 400);
        // The ruler is told the new width, 565, and a height of 400 × 0.65 × (1 − 0.74612) ≈
        // 66.01.
        Assert.Equal((565f, 400 * 0.65f * (1 - 0.74612f)), size);
        // The lines are laid out again for the new width: 565 / 80 × 7 = 49.4375.
        Assert.Equal(565f / 80 * 7, lines[7].anchoredPosition.x, 3);
        // PlayHeadAdapt: the play head takes the waveform view's height.
        Assert.Equal(400 * 0.65f * 0.74612f, ((RectTransform)Part("VisualView/VoiceVisual/PlayHead")).sizeDelta.y, 3);
    }
}
