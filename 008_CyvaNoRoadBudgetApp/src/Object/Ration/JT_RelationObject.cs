/*
 * A relation between a left and a right key. Two relations are logically equal when both keys
 * match, whatever their related value; RelationTable.AddRelation keeps the same one-row-per-pair
 * rule.
 */
using System;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.RoadBudgetApp.Data.Ration;

namespace CyvaNo.RoadBudgetApp.Object.Ration
{
    public class JT_RelationObject : RelationObject
    {
        public JT_RelationObject()
        {
        }
        public JT_RelationObject(string UniqueID)
            : base(UniqueID)
        {
        }
        public JT_RelationObject(string leftKey, string rightKey, object relatedValue)
            : base(leftKey, rightKey, relatedValue)
        {
        }
        //逻辑上相等
        public override bool LogicEquals(RelationObject obj)
        {
            return this.RightKey == obj.RightKey && this.LeftKey == obj.LeftKey;
        }
    }
}
