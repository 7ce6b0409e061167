namespace AmanuensisWinPC
{
    /// <summary>
    /// The lemmatizer service asked for the base form of a Latin word: its address, model and
    /// query, a format string taking the model as {0} and the word as {1}.
    /// </summary>
    public class LatinLemmatizer
    {
        public string Url { get; set; }
        public string Model { get; set; }
        public string Parameters { get; set; }
    }

    /// <summary>
    /// The lemmatizer's JSON answer; result holds the analysis in CoNLL-U form.
    /// </summary>
    public class UDPipeItem
    {
        public string result { get; set; }
    }
}
