-- 费率库: the fee-rate database read by RatioVisitor (the DBConnection row named by
-- DataAccess.RatioDataBaseName). Columns exactly as RatioStandardTable, RatioProjectTable,
-- RatioCategoryTable, RatioTable and AssessRatioDBTable.
CREATE TABLE [费率标准] ([序号] int PRIMARY KEY, [名称] nvarchar(100));
CREATE TABLE [费率项目] ([序号] int PRIMARY KEY, [名称] nvarchar(100));
CREATE TABLE [费率类别] ([序号] int PRIMARY KEY, [名称] nvarchar(50));
CREATE TABLE [费率] ([序号] int PRIMARY KEY, [费率标准序号] int, [费率类别序号] int, [费率项目序号] int,
	[名称] nvarchar(50), [数值] float, [描述] nvarchar(4000));
CREATE TABLE [指标费率] ([地区] nvarchar(20), [工程类别] nvarchar(20), [路线等级] nvarchar(20), [建设情况] nvarchar(20),
	[地形] nvarchar(20), [其他工程指标] float, [综合费率] float, [设备购置费] float, [永久占地] float, [临时占地] float,
	[拆迁赔偿费] float, [研究试验费] float, [勘察设计费] float, [供电贴费] float);
CREATE VIEW [指标费率查询] AS
	SELECT [地区], [工程类别], [路线等级], [建设情况], [地形], [其他工程指标], [综合费率], [设备购置费], [永久占地],
		[临时占地], [拆迁赔偿费], [研究试验费], [勘察设计费], [供电贴费]
	FROM [指标费率];
-- The categories are fixed: RatioManager.InitializeRatioPropertyList reads 1-15 by number, and
-- FillRatioComputeTable writes each into the 费率计算表 column of the same name.
INSERT INTO [费率类别] VALUES (1, '冬季施工');
INSERT INTO [费率类别] VALUES (2, '雨季施工');
INSERT INTO [费率类别] VALUES (3, '夜间施工');
INSERT INTO [费率类别] VALUES (4, '高原施工');
INSERT INTO [费率类别] VALUES (5, '沿海地区');
INSERT INTO [费率类别] VALUES (6, '行车干扰');
INSERT INTO [费率类别] VALUES (7, '施工辅助');
INSERT INTO [费率类别] VALUES (8, '临时设施');
INSERT INTO [费率类别] VALUES (9, '现场管理');
INSERT INTO [费率类别] VALUES (10, '食品运费');
INSERT INTO [费率类别] VALUES (11, '职工探亲');
INSERT INTO [费率类别] VALUES (12, '取暖补贴');
INSERT INTO [费率类别] VALUES (13, '工地转移');
INSERT INTO [费率类别] VALUES (14, '企业管理');
INSERT INTO [费率类别] VALUES (15, '财务费用');
