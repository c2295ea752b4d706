// Stand-in plumbing shared by the stand-in editors (DxTextBox, DxMemo, DxComboBox, ...): ties an editor's
// *Expression parameter to the cascading EditContext, so edits notify validation and the editor shows the
// field's validation CSS class, as form editors do. Written for the stand-in; not DevExpress code.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Forms;

namespace DevExpress.Blazor.Internal;

internal struct EditorField
{
    private EditContext _context;
    private FieldIdentifier? _field;

    /// <summary>Call from OnParametersSet with the cascading EditContext and the editor's expression.</summary>
    public void Update<T>(EditContext context, Expression<Func<T>> expression)
    {
        _context = context;
        _field = context != null && expression != null ? FieldIdentifier.Create(expression) : null;
    }

    /// <summary>Tells the EditContext that the bound field changed.</summary>
    public void NotifyChanged()
    {
        if (_context != null && _field != null) _context.NotifyFieldChanged(_field.Value);
    }

    /// <summary>The EditContext's CSS class for the bound field ("modified", "invalid", ...), if any.</summary>
    public string CssClass => _context != null && _field != null ? _context.FieldCssClass(_field.Value) : null;
}
