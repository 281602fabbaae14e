/*
 * Supplies contract-based filtering for absences. allCategories exposes a default list of
 * category-or-type selectors. ContractFilter holds one user's contract type ids and category ids.
 * For a single selector, it answers whether the user has any id of the same kind that equals it.
 * It hands each equality test to a small matcher object built for that lookup.
 * ContractCategoryIdSelector is kept as one reusable instance.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


  namespace Jalbeno.Absences.Config {
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Contracts {
      /// <summary>
      /// The property stores nothing itself: each read returns the list held by
      /// ContractCategoryDefaults.AllCategories.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
      public static FSharpList<ContractTypeCategoryIdOrContractTypeId> allCategories {
        get {
          return AbsenceApprovals.ContractCategoryDefaults.AllCategories;
        }
      }
      [global::System.Serializable()]
      internal sealed partial class ContractCategoryIdSelector : FSharpFunc<Jalbeno.Data.Models.Contract, FSharpOption<short>> {
        [DebuggerNonUserCode()]
        internal ContractCategoryIdSelector() {
        }


        internal readonly static ContractCategoryIdSelector Instance = new ContractCategoryIdSelector();
      }

      [global::System.Serializable()]
      internal sealed class ContractTypeIdMatcher : FSharpFunc<int, bool> {
        /// <summary>
        /// Every candidate id is compared with this id. A new matcher is built for each lookup, so
        /// this value never changes after construction.
        /// </summary>
        public int contractTypeId;

        [DebuggerNonUserCode()]
        internal ContractTypeIdMatcher(int contractTypeId) {
          this.contractTypeId = contractTypeId;
        }

        public override bool Invoke(int givenId) {
          return givenId == this.contractTypeId;
        }
      }

      [global::System.Serializable()]
      internal sealed class ContractTypeCategoryIdMatcher : FSharpFunc<short, bool> {
        public short contractTypeCategoryId;

        [DebuggerNonUserCode()]
        internal ContractTypeCategoryIdMatcher(short contractTypeCategoryId) {
          this.contractTypeCategoryId = contractTypeCategoryId;
        }

        public override bool Invoke(short givenId) {
          return givenId == this.contractTypeCategoryId;
        }
      }

      [global::System.Serializable()]
      internal sealed class ContractFilter : FSharpFunc<ContractTypeCategoryIdOrContractTypeId, bool> {
        /// <summary>
        /// Contract type ids from the user's contracts. If this list is empty, no type-id selector
        /// can match.
        /// </summary>
        public FSharpList<int> userContractTypeIds;

        /// <summary>
        /// Category ids from the user's contracts, kept as short to match the category case. If
        /// this list is empty, no category selector can match.
        /// </summary>
        public FSharpList<short> userContractTypeCategoryIds;

        [DebuggerNonUserCode()]
        internal ContractFilter(FSharpList<int> userContractTypeIds, FSharpList<short> userContractTypeCategoryIds) {
          this.userContractTypeIds = userContractTypeIds;
          this.userContractTypeCategoryIds = userContractTypeCategoryIds;
        }

        /// <summary>
        /// Returns true when the selector matches at least one of the user's ids of the same kind.
        /// For example, with user categories [1; 3] and types [3], category selector 3 gives true.
        /// Category selector 2 gives false, even though no type id is checked for it.
        /// </summary>
        public override bool Invoke(ContractTypeCategoryIdOrContractTypeId _arg2) {
          if (_arg2 is ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId) {
            var matchValue = (ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId)_arg2;
            var id = matchValue.item;
            // Exists stops at the first match and returns false for an empty list.
            return ListModule.Exists<short>(new ContractTypeCategoryIdMatcher(id), this.userContractTypeCategoryIds);
          } else {
            // Any value that is not the category case is cast to the type-id case, so the union
            // must have just these two cases. Any other case would throw InvalidCastException
            // here.
            var matchValue = (ContractTypeCategoryIdOrContractTypeId.ContractTypeId)_arg2;
            var id = matchValue.item;
            return ListModule.Exists<int>(new ContractTypeIdMatcher(id), this.userContractTypeIds);
          }
        }
      }
    }
  }
