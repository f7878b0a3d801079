/*
 * Adds nothing to PipeBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Pipes
{
    public class StandardElbowPipe : ZalveFen.Common.BaseClasses.PipeBase
    {
        public StandardElbowPipe()
            : base("ZalveFen.Pipes.StandardElbowPipe")
        { }
    }
}
