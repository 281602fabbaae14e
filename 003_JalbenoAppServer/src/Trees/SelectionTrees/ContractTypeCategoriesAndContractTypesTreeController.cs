/*
 * Serves a GET endpoint at api/ContractTypeCategoriesAndContractTypesTree that returns a two-level
 * selection tree: one node per contract-type category, with the contract types of that category as
 * its children. The whole tree comes from one query over ContractTypes and is wrapped in TreeInfo
 * for the response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Absents;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Framework.Authentication;
using ContractTypeCategory = Jalbeno.DataClasses.Personal.ts_DataContractType.ts_ContractTypesCategory;

namespace Jalbeno.AppServer.Trees.SelectionTrees
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class
        ContractTypeCategoriesAndContractTypesTreeController : ControllerBase
    {
        private readonly JalbenoContext _context;

        public ContractTypeCategoriesAndContractTypesTreeController(
            JalbenoContext ctx)
        {
            _context = ctx;
        }

        [HttpGet]
        public async Task<TreeInfo<Empty>> GetTree()
        {
            // Grouping runs over contract types, so a category with no contract types gets no
            // node. The prefixes keep values from different levels distinct: category key 3
            // holding contract type 17 gives "ContractTypeCategoryId-3" with child
            // "ContractTypeId-17". The label is the key cast to the category enum, printed by its
            // name.
            var treeNodes =
                await _context.ContractTypes
                    .GroupBy(v => v.ContractTypesCategory)
                    .Select(x => new TreeNode<Empty>
                    {
                        Value = "ContractTypeCategoryId-" + x.Key.ToString(),
                        Label = ((ContractTypeCategory)x.Key).ToString(),
                        Children = x.Select(v =>
                                new TreeNode<Empty>
                                {
                                    Value = "ContractTypeId-" + v.ContractTypeId,
                                    Label = v.Name
                                })
                            .ToList()
                    }).ToListAsync();

            return new TreeInfo<Empty>(treeNodes);
        }
    }
}
