// Stand-in plumbing for draggable popups/windows (AllowDrag): a mouse press on the header starts a drag;
// while dragging, a transparent full-screen layer catches mouse moves and the release, so no script is needed.
// Written for the stand-in; not DevExpress code.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor.Internal;

internal sealed class DragMove
{
    private double _startX, _startY, _startOffsetX, _startOffsetY;

    public bool Dragging { get; private set; }
    public double OffsetX { get; set; }
    public double OffsetY { get; set; }

    public void Start(MouseEventArgs e)
    {
        if (e.Button != 0) return;
        Dragging = true;
        _startX = e.ClientX;
        _startY = e.ClientY;
        _startOffsetX = OffsetX;
        _startOffsetY = OffsetY;
    }

    private void Move(MouseEventArgs e)
    {
        if (!Dragging) return;
        OffsetX = _startOffsetX + e.ClientX - _startX;
        OffsetY = _startOffsetY + e.ClientY - _startY;
    }

    private void End() => Dragging = false;

    /// <summary>Renders the capture layer while a drag is in progress (sequence numbers seq .. seq+5).</summary>
    public void RenderCaptureLayer(RenderTreeBuilder builder, int seq, object receiver)
    {
        if (!Dragging) return;
        builder.OpenElement(seq, "div");
        builder.AddAttribute(seq + 1, "class", "dxbl-drag-capture");
        builder.AddAttribute(seq + 2, "style", "position:fixed;inset:0;z-index:2147483647;cursor:move;background:transparent");
        builder.AddAttribute(seq + 3, "onmousemove", EventCallback.Factory.Create<MouseEventArgs>(receiver, Move));
        builder.AddAttribute(seq + 4, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(receiver, End));
        builder.AddAttribute(seq + 5, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(receiver, End));
        builder.CloseElement();
    }

    /// <summary>The CSS transform that moves the dragged element by the current offset.</summary>
    public string Transform => OffsetX == 0 && OffsetY == 0
        ? null
        : FormattableString.Invariant($"transform:translate({OffsetX}px,{OffsetY}px)");
}
