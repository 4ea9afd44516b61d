-- 定额库: the ration database read by RationVisitor and ResourceVisitor (one per ration library).
-- The columns are exactly those of the typed tables the Visitors fill (RationTable,
-- RationResourceTable, RationIndexTable, ResourceTable, ResourceCategoryTable, MixtureRatioTable,
-- RationMixtureRationTable): an extra column breaks the Rows.Add(ItemArray) copies.
CREATE TABLE [定额] ([序号] int PRIMARY KEY, [定额代号] nvarchar(20), [名称] nvarchar(200), [单位] nvarchar(20),
	[人工系数] float, [材料系数] float, [机械系数] float, [描述] nvarchar(4000));
CREATE TABLE [定额资源] ([定额序号] int, [资源序号] int, [资源数量] float);
CREATE TABLE [定额树] ([序号] int PRIMARY KEY, [父序号] int, [排序号] int, [定额代号] nvarchar(20), [名称] nvarchar(200),
	[说明] nvarchar(4000), [工作内容] nvarchar(4000));
CREATE TABLE [资源类别] ([序号] int PRIMARY KEY, [名称] nvarchar(50));
CREATE TABLE [资源] ([序号] int PRIMARY KEY, [资源代号] nvarchar(20) UNIQUE, [名称] nvarchar(100), [资源类别序号] int,
	[单位] nvarchar(20), [定额单价] float, [预算单价] float, UNIQUE ([名称], [单位]));
-- The mixtures: the ratio of each material in a mixture ration, and the mixture rations a ration uses.
CREATE TABLE [混合料配比] ([定额序号] int, [资源序号] int, [定额配比] float);
CREATE TABLE [混合料定额] ([定额序号] int, [配比定额序号] int, [消耗量] float);
CREATE VIEW [混合料配比视图] AS
	SELECT p.[定额序号], p.[资源序号], r.[资源代号], r.[名称], r.[单位], p.[定额配比], p.[定额配比] AS [调整结果]
	FROM [混合料配比] p JOIN [资源] r ON r.[序号] = p.[资源序号];
CREATE VIEW [混合料定额视图] AS
	SELECT m.[定额序号], m.[配比定额序号], d.[定额代号], d.[名称], d.[单位], m.[消耗量]
	FROM [混合料定额] m JOIN [定额] d ON d.[序号] = m.[配比定额序号];
-- 资源类别序号: 1 labour, 2 material, 3 machine.
INSERT INTO [资源类别] VALUES (1, '人工');
INSERT INTO [资源类别] VALUES (2, '材料');
INSERT INTO [资源类别] VALUES (3, '机械');
