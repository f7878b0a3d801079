/*
 * Adds nothing to PipeBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Pipes
{
    public class FittedElbowPipe : ZalveFen.Common.BaseClasses.PipeBase
    {
        public FittedElbowPipe()
            : base("ZalveFen.Pipes.FittedElbowPipe")
        { }
    }
}
