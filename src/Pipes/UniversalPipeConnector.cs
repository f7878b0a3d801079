/*
 * Adds nothing to PipeBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Pipes
{
    public class UniversalPipeConnector : ZalveFen.Common.BaseClasses.PipeBase
    {
        public UniversalPipeConnector()
            : base("ZalveFen.Pipes.UniversalPipeConnector")
        { }
    }
}
