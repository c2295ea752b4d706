// Stand-in plumbing shared by the stand-in editors (DxTextBox, DxMemo, DxComboBox, DxSpinEdit, DxDateEdit,
// DxCalendar, DxCheckBox): the cascading EditContext and the bound field (see EditorField), CssClass and the
// attributes the editor passes on; and, for the text editors, the Text binding. Written for the stand-in;
// not DevExpress code.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DevExpress.Blazor.Internal;

public abstract class EditorBase : ComponentBase
{
    private protected EditorField _field;

    private protected EditorBase() { }

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public string CssClass { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>Call from OnParametersSet with the editor's *Expression parameter.</summary>
    private protected void UpdateField<T>(Expression<Func<T>> expression) => _field.Update(EditContext, expression);
}

/// <summary>A text editor bound two-way through Text/TextChanged; NullText is the placeholder.</summary>
public abstract class TextEditorBase : EditorBase
{
    private protected string _text;
    private string _lastText;

    private protected TextEditorBase() { }

    [Parameter] public string NullText { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }

    protected override void OnParametersSet()
    {
        // Take the parameter only when it changed, so a re-render of the parent does not undo typing
        // that has not been committed yet (BindValueMode.OnLostFocus).
        if (Text != _lastText) _text = _lastText = Text;
        UpdateField(TextExpression);
    }

    /// <summary>Raises TextChanged with the edited text and notifies the EditContext.</summary>
    private protected async Task CommitTextAsync()
    {
        await TextChanged.InvokeAsync(_text);
        _field.NotifyChanged();
    }
}
