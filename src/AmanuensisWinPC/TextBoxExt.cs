namespace AmanuensisWinPC
{
    public static class TextBoxExt
    {
        /// <summary>
        /// Sets the text only when it differs, so a TextChanged handler that sets its own box
        /// ends once the text stays the same.
        /// </summary>
        public static void SetText(this TextBox textBox, string text)
        {
            if (textBox.Text != text)
            {
                textBox.Text = text;
            }
        }
    }
}
