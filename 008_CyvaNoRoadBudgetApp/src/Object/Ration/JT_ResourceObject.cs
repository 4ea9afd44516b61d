/*
 * A resource object whose logical equality compares only name and unit and ignores the unique ID.
 * ResourceTable.GetObjectByLogic uses this rule when it scans rows.
 */
using System;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.RoadBudgetApp.Object;
using CyvaNo.RoadBudgetApp.Data.Ration;
using CyvaNo.RoadBudgetApp.Data;


namespace CyvaNo.RoadBudgetApp.Object.Ration
{
    // 资源对象
    public class JT_ResourceObject : ResourceObject
    {
        public JT_ResourceObject()
        {
        }
        public JT_ResourceObject(string UniqueID)
            : base(UniqueID)
        {
        }
        //判定资源对象与目标对象之间的逻辑关系，如果资源对象名称相同，资源单位相同，则这两个资源对象相等
        public override bool LogicEquals(ResourceObject obj)
        {
            return this.Name == obj.Name && this.Unit == obj.Unit;
        }
     
    }
}
