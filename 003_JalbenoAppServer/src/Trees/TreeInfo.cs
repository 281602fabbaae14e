/*
 * Bundles a tree with optional initial checked and expanded node states.
 */
using System.Collections.Generic;

namespace Jalbeno.AppServer.Trees;

public record TreeInfo<T>(List<TreeNode<T>> Tree, List<string> InitialCheckedState = null, Dictionary<string, bool> InitialExpandedState = null) where T : class;
