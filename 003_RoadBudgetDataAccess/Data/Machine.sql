-- 机械库: the machine-price database read by ResourceVisitor.GetMachinePriceByNo (the DBConnection
-- row named by DataAccess.MachineDataBaseName). Columns exactly as MachinePriceTable: the fixed
-- costs per shift, then the quantities of the machine-part resources per shift.
CREATE TABLE [机械价格] ([资源序号] int, [资源代号] nvarchar(20), [名称] nvarchar(100),
	[折旧费] float, [经常修理费] float, [大修理费] float, [安装拆卸及辅助设施费] float, [不变费用] float,
	[机械工] float, [汽油] float, [柴油] float, [重油] float, [煤] float, [电] float, [水] float, [木柴] float,
	[养路费及车船税] float, [可变费用] float);
