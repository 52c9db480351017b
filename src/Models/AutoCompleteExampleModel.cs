namespace BRARENEX.Web.Models
{
    /// <summary>
    /// The AutoComplete example's one field.
    /// </summary>
    public class AutoCompleteExampleModel
    {
        public string MailboxName { get; set; }
    }
}
