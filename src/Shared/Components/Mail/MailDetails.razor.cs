/*
 * Renders a read-only view of one mail item as a DevExpress form layout: rows for To, Cc and Bcc
 * recipients, then sender, subject and a frame holding the HTML body. OnInitializedAsync loads two
 * localized format strings. OnParametersSetAsync fills those strings with each category title and
 * stores the results in per-category tuples alongside the SelectedMail recipient lists.
 * BuildRenderTree walks the tuples to emit one layout item per category. The tuples are rebuilt on
 * every parameter set, so the message fields must already be loaded; Blazor guarantees this by
 * running OnInitializedAsync before OnParametersSetAsync.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using PDMExplorer;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Mail
{
    public class MailDetails: ComponentBase
    {
        /// <summary>
        /// Mail to display. OnParametersSetAsync and BuildRenderTree dereference it without a null
        /// check, so the parent must always supply a value.
        /// </summary>
        [Parameter] 
        public PDMExplorer.OutlookClasses.MailDataForView SelectedMail{ get; set; }
    
        /// <summary>
        /// Caches the two localized templates once per component instance. Each holds a format
        /// placeholder that OnParametersSetAsync fills with a category title.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            messageEmailNoRecipients = Localizer["EmailNoRecipients"];
            messageEmailNoAddressForRecipient = Localizer["EmailNoAddressForRecipient"];
            base.OnInitializedAsync();
        }
        protected override async Task OnParametersSetAsync()
        {
             // Rebuilt from scratch on every parameter set, so a newly selected mail replaces the
             // previous recipient lists instead of adding to them. Each tuple pairs a category
             // title and its two preformatted fallback messages with that category's recipient
             // list from the mail.
             this.recipientCategories = new List<(string categoryKey, string title, string noRecipientsMessage, string missingAddressMessage, bool isVisible, List<Microsoft.Graph.Models.Recipient> recipients)>();
            this.recipientCategories.Add((categoryKey: "To", title: Localizer["EmailtoWithColon"], noRecipientsMessage: string.Format(messageEmailNoRecipients, Localizer["EmailtoWithColon"]), missingAddressMessage: string.Format(messageEmailNoAddressForRecipient, Localizer["EmailtoWithColon"]), isVisible: true, recipients: this.SelectedMail.ToRecipients));
            // Cc is the only category with isVisible false. That flag is read only when the list
            // is null or empty, so an empty Cc row is hidden while empty To and Bcc rows still
            // show their no-recipients message.
            this.recipientCategories.Add((categoryKey: "Cc", title: Localizer["EmailCarbonCopyWithColon"], noRecipientsMessage: string.Format(messageEmailNoRecipients, Localizer["EmailCarbonCopyWithColon"]), missingAddressMessage: string.Format(messageEmailNoAddressForRecipient, Localizer["EmailCarbonCopyWithColon"]), isVisible: false, recipients: this.SelectedMail.CcRecipients));
            this.recipientCategories.Add((categoryKey: "Bcc", title: Localizer["EmailBlindCarbonCopyWithColon"], noRecipientsMessage: string.Format(messageEmailNoRecipients, Localizer["EmailBlindCarbonCopyWithColon"]), missingAddressMessage: string.Format(messageEmailNoAddressForRecipient, Localizer["EmailBlindCarbonCopyWithColon"]), isVisible: true, recipients: this.SelectedMail.BccRecipients));
            base.OnParametersSetAsync();   
        }

        /// <summary>
        /// Builds the tree by hand. The sequence numbers mark source positions for Blazor's
        /// diffing, so a number repeating across loop iterations is expected, but each number must
        /// stay unique within this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxFormLayout>(0);
            builder.AddComponentParameter(1, "CssClass", "w-100");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(layoutBuilder =>
            {
                layoutBuilder.OpenComponent<DxFormLayoutGroup>(3);
                layoutBuilder.AddComponentParameter(4, "Caption", "");
                layoutBuilder.AddComponentParameter(5, "ColSpanMd", 6);
                layoutBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(groupBuilder =>
                {
                    // Rows appear in the order OnParametersSetAsync added them: To, Cc, Bcc.
                    foreach (var recipientCategory in recipientCategories)
                    {
                        // A category with at least one recipient gets a row of pill-styled text
                        // boxes. A null list and an empty list both fall through to the else
                        // branch.
                        if (recipientCategory.recipients != null && recipientCategory.recipients.Count > 0)
                        {
                            groupBuilder.OpenComponent<DxFormLayoutItem>(7);
                            groupBuilder.AddComponentParameter(8, "Caption", recipientCategory.title);
                            groupBuilder.AddComponentParameter(9, "ColSpanMd", 12);
                            groupBuilder.AddAttribute(10, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
                            {
                                itemBuilder.OpenElement(11, "div");
                                itemBuilder.AddAttribute(12, "class", "inline-textboxes");
                                foreach (var recipient in recipientCategory.recipients)
                                {
                                    // The display name wins over the address, so a recipient with
                                    // both set shows only Name. If both are null, that recipient
                                    // renders nothing. A null EmailAddress instead shows the
                                    // category's missing-address message.
                                    if (recipient.EmailAddress != null)
                                    {
                                        if (recipient.EmailAddress.Name != null)
                                        {
                                            itemBuilder.OpenComponent<DxTextBox>(13);
                                            itemBuilder.AddComponentParameter(14, "CssClass", "badge rounded-pill");
                                            itemBuilder.AddComponentParameter(15, "ReadOnly", true);
                                            itemBuilder.AddComponentParameter(16, "Text", recipient.EmailAddress.Name);
                                            itemBuilder.CloseComponent();
                                        }
                                        else if (recipient.EmailAddress.Address != null)
                                        {
                                            itemBuilder.OpenComponent<DxTextBox>(17);
                                            itemBuilder.AddComponentParameter(18, "CssClass", "badge rounded-pill");
                                            itemBuilder.AddComponentParameter(19, "ReadOnly", true);
                                            itemBuilder.AddComponentParameter(20, "Text", recipient.EmailAddress.Address);
                                            itemBuilder.CloseComponent();
                                        }
                                    }
                                    else
                                    {
                                        itemBuilder.OpenComponent<DxTextBox>(21);
                                        itemBuilder.AddComponentParameter(22, "CssClass", "badge rounded-pill");
                                        itemBuilder.AddComponentParameter(23, "ReadOnly", true);
                                        itemBuilder.AddComponentParameter(24, "Text", recipientCategory.missingAddressMessage);
                                        itemBuilder.CloseComponent();
                                    }
                                }
                                itemBuilder.CloseElement();
                            }));
                            groupBuilder.CloseComponent();
                        }
                        else
                        {
                            groupBuilder.OpenComponent<DxFormLayoutItem>(25);
                            groupBuilder.AddComponentParameter(26, "Caption", recipientCategory.title);
                            groupBuilder.AddComponentParameter(27, "ColSpanMd", 12);
                            // This is the only place isVisible is applied, so it affects only rows
                            // that have no recipients.
                            groupBuilder.AddComponentParameter(28, "Visible", recipientCategory.isVisible);
                            groupBuilder.AddAttribute(29, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
                            {
                                itemBuilder.OpenComponent<DxTextBox>(30);
                                itemBuilder.AddComponentParameter(31, "CssClass", "badge rounded-pill");
                                itemBuilder.AddComponentParameter(32, "ReadOnly", true);
                                itemBuilder.AddComponentParameter(33, "Text", recipientCategory.noRecipientsMessage);
                                itemBuilder.CloseComponent();
                            }));
                            groupBuilder.CloseComponent();
                        }
                    }

                    // Sender and Subject boxes are read-only, yet they carry a TextChanged
                    // callback that writes back into SelectedMail and a TextExpression naming the
                    // bound property, which is the two-way binding shape DxTextBox expects.
                    groupBuilder.OpenComponent<DxFormLayoutItem>(34);
                    groupBuilder.AddComponentParameter(35, "Caption", (string)Localizer["EmailSenderWithColon"]);
                    groupBuilder.AddComponentParameter(36, "ColSpanMd", 12);
                    groupBuilder.AddAttribute(37, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
                    {
                        itemBuilder.OpenComponent<DxTextBox>(38);
                        itemBuilder.AddComponentParameter(39, "ReadOnly", true);
                        itemBuilder.AddComponentParameter(40, "Text", SelectedMail.Sender);
                        itemBuilder.AddComponentParameter(41, "TextChanged", EventCallback.Factory.Create<string>(this, value => SelectedMail.Sender = value));
                        itemBuilder.AddComponentParameter(42, "TextExpression", (Expression<Func<string>>)(() => SelectedMail.Sender));
                        itemBuilder.CloseComponent();
                    }));
                    groupBuilder.CloseComponent();

                    groupBuilder.AddMarkupContent(43, "\r\n\r\n\t\t");

                    groupBuilder.OpenComponent<DxFormLayoutItem>(44);
                    groupBuilder.AddComponentParameter(45, "Caption", (string)Localizer["EmailSubjectWithColon"]);
                    groupBuilder.AddComponentParameter(46, "ColSpanMd", 12);
                    groupBuilder.AddAttribute(47, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
                    {
                        itemBuilder.OpenComponent<DxTextBox>(48);
                        itemBuilder.AddComponentParameter(49, "ReadOnly", true);
                        itemBuilder.AddComponentParameter(50, "Text", SelectedMail.Subject);
                        itemBuilder.AddComponentParameter(51, "TextChanged", EventCallback.Factory.Create<string>(this, value => SelectedMail.Subject = value));
                        itemBuilder.AddComponentParameter(52, "TextExpression", (Expression<Func<string>>)(() => SelectedMail.Subject));
                        itemBuilder.CloseComponent();
                    }));
                    groupBuilder.CloseComponent();

                    groupBuilder.AddMarkupContent(53, "\r\n\r\n\t\t");

                    // The body caption is a fixed string, unlike the localized captions above it.
                    groupBuilder.OpenComponent<DxFormLayoutItem>(54);
                    groupBuilder.AddComponentParameter(55, "Caption", "Email Content");
                    groupBuilder.AddAttribute(56, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
                    {
                        itemBuilder.OpenElement(57, "iframe");
                        // An empty sandbox attribute turns on every iframe restriction defined by
                        // the HTML standard. The mail HTML given through srcdoc therefore loads
                        // with scripts, forms and same-origin access disabled.
                        itemBuilder.AddAttribute(58, "sandbox", "");
                        // With no HtmlBody the srcdoc attribute is left out and the frame stays
                        // empty.
                        if (SelectedMail.HtmlBody != null)
                        {
                            itemBuilder.AddAttribute(59, "srcdoc", SelectedMail.HtmlBody);
                        }
                        itemBuilder.CloseElement();
                    }));
                    groupBuilder.CloseComponent();
                }));
                layoutBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// One tuple per recipient category, written only by OnParametersSetAsync and read only by
        /// BuildRenderTree. It stays null until parameters have been set.
        /// </summary>
        private List<(string categoryKey, string title, string noRecipientsMessage, string missingAddressMessage, bool isVisible, List<Microsoft.Graph.Models.Recipient> recipients)> recipientCategories; 
        /// <summary>
        /// Format template taken from the localizer in OnInitializedAsync. The empty default is
        /// replaced before any use.
        /// </summary>
        private string messageEmailNoRecipients = String.Empty;
        private string messageEmailNoAddressForRecipient = String.Empty;
        
        /// <summary>
        /// Supplied by the framework through injection. Every resource key used in this component
        /// goes through it to get display text.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer{ get; set; } = default !;
    }
}
