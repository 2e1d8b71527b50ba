namespace AssistedAnalysis
{
    /// <summary>
    /// One connected component found by ComponentLabelling: its label number, the seed cell it
    /// grew from, the cells it holds and their values (Values[i] belongs to Pixels[i]).
    /// </summary>
    public class LabelledComponent
    {
        public int Label { get; }
        public int[] Seed { get; }
        public int[][] Pixels { get; }
        public float[] Values { get; }

        public LabelledComponent(int label, int[] seed, int[][] pixels, float[] values)
        {
            Label = label;
            Seed = seed;
            Pixels = pixels;
            Values = values;
        }
    }
}
