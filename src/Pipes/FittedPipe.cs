/*
 * Adds nothing to PipeBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Pipes
{
    public class FittedPipe : ZalveFen.Common.BaseClasses.PipeBase
    {
        public FittedPipe()
            : base("ZalveFen.Pipes.FittedPipe")
        { }
    }
}
