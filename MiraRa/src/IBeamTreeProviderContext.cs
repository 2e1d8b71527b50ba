namespace MiraRa
{
    /// <summary>
    /// Marks what beam trees are traced and cropped for (a probe, a beamset or one of its beams);
    /// BeamTree.CropBeam and the beam-boundary fill take it as their context.
    /// </summary>
    public interface IBeamTreeProviderContext
    {
    }
}
