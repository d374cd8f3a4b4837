using CommonLayer.Enums;

namespace CommonLayer
{
    /// <summary>
    /// What the current user did, on which form, and the kind of operation.
    /// </summary>
    public class Event
    {
        public string Text { get; }
        public CL_Enums.NameForm Form { get; }
        public CL_Enums.DescTypeOperation Operation { get; }

        public Event()
        {
        }

        public Event(string text, CL_Enums.NameForm form, CL_Enums.DescTypeOperation operation)
        {
            Text = text;
            Form = form;
            Operation = operation;
        }
    }
}
