/*
 * A ration definition object whose logical equality ignores the unique ID and compares only the
 * symbol, the same field RationContextTable.GetObjectBySymbol searches on.
 */
using System;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.RoadBudgetApp.Data.Ration;


namespace CyvaNo.RoadBudgetApp.Object.Ration
{
    // 定额定义对象

    public class JT_RationContextObject : RationContext
    {
        public JT_RationContextObject()
        {
        }
        public JT_RationContextObject(string UniqueID)
            : base(UniqueID)
        {
        }
        //判定对象逻辑值是否相等 
        public override bool LogicEquals(RationContext obj)
        {
            return base.Symbol == obj.Symbol;
        }
    }
}
