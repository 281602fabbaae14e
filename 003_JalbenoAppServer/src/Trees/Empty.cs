/*
 * Holds an empty record, the node props type for trees without per-node data.
 */
namespace Jalbeno.AppServer.Trees;

public record Empty;
