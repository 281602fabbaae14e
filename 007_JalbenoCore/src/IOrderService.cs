using System;
using System.Collections.Generic;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.CostManagement;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core {
    /// <summary>
    /// A call to PrintOrder that passes only orders binds to the params-only overload, because C#
    /// prefers the candidate that needs no default substituted. Pass accountancy explicitly to
    /// reach the other overload. Both may return null instead of a file name.
    /// </summary>
    public interface IOrderService {
    	 /// <summary>
        /// Prints an order.
        /// </summary>
        /// <param name="orders">The orders to print</param>
        /// <returns>the file to that to printed or null</returns>
        [CanBeNull]
        string PrintOrder([NotNull] params ts_DataOrder[] orders);

    	/// <summary>
    	/// Prints an order.
    	/// </summary>
    	/// <param name="accountancy">Print an account or a cost document</param>
    	/// <param name="orders">The orders to print</param>
    	/// <returns>the file to that to printed or null</returns>
    	[CanBeNull]
    	string PrintOrder(bool accountancy = false,params ts_DataOrder[] orders);

     	/// <summary>
		/// Sets the next budget state of an order
		/// </summary>
		/// <param name="order">Order to change</param>
		/// <returns>states if the operation was successful</returns>
		OperationResult SetNextStatus([NotNull] ts_DataOrder order);

     	/// <summary>
    	/// Saves an order with all its needed status changes and asks for user input if needed.
    	/// </summary>
    	/// <param name="order">the order to save</param>
    	/// <param name="message">reference part for some user messages</param>
    	/// <returns>if the order was saved or the user canceled the operation</returns>
    	bool SaveOrder([NotNull] ts_DataOrder order, out string message, bool skipChangeRules =false);

    	/// <summary>
		/// Saves an order position with more checks for it!
		/// </summary>
		/// <param name="position">the position to save</param>
		/// <param name="message">may contain an error message</param>
		/// <param name="withBudgetCheck">True if a budget check should be executed after updating</param>
		/// <returns>true if the operation succeeded</returns>
		bool SaveOrderPosition(ts_DataOrderPos position, out string message, bool withBudgetCheck = true);

    	/// <summary>
    	/// Gets a new position for an order by position type!
    	/// Do not save the type yourself or try to magically overwrite the type!
    	/// </summary>
    	/// <param name="order">order to which the position is created</param>
    	/// <param name="type">position type to use!</param>
    	/// <returns>new position</returns>
    	[NotNull]
    	ts_DataOrderPos GetNewPos([NotNull] ts_DataOrder order, ts_DataOrderPos.PositionTypes type);

    	/// <summary>
    	/// Get the new order by the order type. Careful: Budget/Settlement will fallback as expenses if no budget is available.
    	/// </summary>
    	/// <param name="orderType">The type of the order.</param>
    	/// <param name="noPositions">if set to <c>true</c> [no positions].</param>
    	/// <returns>new and unsaved order</returns>
    	OperationResult<ts_DataOrder> GetNewOrder(OrderType orderType, bool noPositions);

    	/// <summary>
    	/// Controls the budget of an order.
    	/// </summary>
    	/// <param name="order">the order to check</param>
    	/// <returns>a message to the user</returns>
    	[CanBeNull]
    	String CheckOrderBudget(ts_DataOrder order);

    	/// <summary>
		/// Copies an order position.
		/// </summary>
		/// <param name="position">the position to copy</param>
		/// <returns>the copied position</returns>
		ts_DataOrderPos CopyOrderPosition([NotNull] ts_DataOrderPos position);

    	/// <summary>
		/// Copies an order header only or even with all positions and returns the copy.
		/// </summary>
		/// <param name="order">the order to copy</param>
		/// <param name="withPositions">true to copy, false to copy header only</param>
		/// <returns>the copied order</returns>
		OperationResult<ts_DataOrder> CopyOrder([NotNull] ts_DataOrder order, bool withPositions);

    	/// <summary>
		/// <para>Tries to adjust the budget so the order fits.</para>
		/// <para>Follwoing priorities are used:</para>
		/// <list type="number">
		///		<item>First only lower current budget where it is needed.</item>
		///		<item>Then fill the rest with other budgets.</item>
		/// </list>
		/// </summary>
		/// <param name="order">the order to fix budgets for</param>
		/// <returns>An OperationResult with a user message in it is everything was OK or not.</returns>
		OperationResult TryAdjustBudget(ts_DataOrder order);

    	/// <summary>
		/// Gets a list of all available budgets for the combination.
		/// </summary>
		/// <param name="budgetPeriod">the budget period</param>
		/// <param name="costCenter">the cost center</param>
		/// <param name="costType">the cost type</param>
		/// <param name="costUnit">the cost type</param>
		/// <param name="budgetItem">the budget item</param>
		/// <returns>the budgets</returns>
		IList<ts_DataBudget> GetBudgets(
			ts_DataBudgetPeriod budgetPeriod, ts_DataCostCenter costCenter, ts_DataCostTypes costType,
			ts_DataCostUnit costUnit, ts_DataBudgetItem budgetItem);

    	/// <summary>
		/// Gets a strongly-typed Settings instance for an order position from an xml string.
		/// </summary>
		/// <param name="orderType">the order type</param>
		/// <param name="xmlSettings">the xml</param>
		/// <returns>the materialized settings object</returns>
		[CanBeNull]
		object GetOrderPosSettings(OrderType orderType, string xmlSettings);

    	/// <summary>
    	/// Gets an XML serialization of a positions settings object.
    	/// </summary>
    	/// <param name="orderType">type of parent order</param>
    	/// <param name="settings">settings object to serialize</param>
    	/// <returns>Xml string</returns>
    	string GetOrderPosXmlSettings(OrderType orderType, [CanBeNull] object settings);

    	/// <summary>
		/// Cancels an order.
		/// </summary>
		/// <param name="order">the order to cancel</param>
		/// <returns>if the order has been cancelled</returns>
		OperationResult CancelOrder(ts_DataOrder order);

    	/// <summary>
		/// Ends an order.
		/// </summary>
		/// <param name="order">the order to end</param>
		/// <returns>if the order has been ended</returns>
		OperationResult EndOrder(ts_DataOrder order);

    	/// <summary>
		/// Deletes an order position respecting custom order budgets.
		/// </summary>
		/// <param name="orderPosition">the position to delete</param>
		/// <returns>true if deleted</returns>
		bool DeleteOrderPosition(ts_DataOrderPos orderPosition);

    	/// <summary>
		/// Deletes an order.
		/// </summary>
		/// <param name="order">the order to delete</param>
		/// <returns>true if deleted</returns>
		bool DeleteOrder(ts_DataOrder order);

    	/// <summary>
    	/// Gets the order history for the orders.
    	/// </summary>
    	/// <param name="orders">the orders to get the history for</param>
    	/// <returns>the history entries</returns>
    	IEnumerable<IHistoryModel> GetOrderHistory(params ts_DataOrder[] orders);
    }
}
