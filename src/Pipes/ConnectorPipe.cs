/*
 * Adds nothing to PipeBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Pipes
{
    public class ConnectorPipe : ZalveFen.Common.BaseClasses.PipeBase
    {
        public ConnectorPipe()
            : base("ZalveFen.Pipes.ConnectorPipe")
        { }
    }
}
