-- Sample ration library for the stand-in (run after 003_RoadBudgetDataAccess/Data/Ration.sql):
-- two chapters of the chapter tree, five rations, their resources and one mixture.
INSERT INTO [定额树] VALUES (1, 0, 1, '1', '路基工程', NULL, NULL);
INSERT INTO [定额树] VALUES (11, 1, 1, '1101001', '路基土石方', NULL, NULL);
INSERT INTO [定额树] VALUES (1101, 11, 1, '1101001', '人工挖运土方', '土方数量按天然密实方计算', '挖松、装土、运送、卸除、空回');
INSERT INTO [定额树] VALUES (1102, 11, 2, '1102001', '挖掘机挖装土方', NULL, '安设挖掘机、开辟工作面、挖土、装车');
INSERT INTO [定额树] VALUES (2, 0, 2, '2', '路面工程', NULL, NULL);
INSERT INTO [定额树] VALUES (21, 2, 1, '2101001', '路面基层', NULL, NULL);
INSERT INTO [定额树] VALUES (2101, 21, 1, '2101001', '水泥稳定类基层', NULL, '装载机铲运料、上料、配运料、拌和、出料');
INSERT INTO [定额树] VALUES (2102, 21, 2, '2102001', '基层铺筑', NULL, '摊铺、整形、碾压、初期养护');

INSERT INTO [资源] VALUES (1, '1', '人工', 1, '工日', 49.2, 49.2);
INSERT INTO [资源] VALUES (2, '832', '32.5级水泥', 2, 't', 320, 320);
INSERT INTO [资源] VALUES (3, '866', '水', 2, 'm3', 0.5, 0.5);
INSERT INTO [资源] VALUES (4, '931', '碎石', 2, 'm3', 55, 55);
INSERT INTO [资源] VALUES (5, '996', '其他材料费', 2, '元', 1, 1);
INSERT INTO [资源] VALUES (6, '1003', '75kW以内履带式推土机', 3, '台班', 636.45, 636.45);
INSERT INTO [资源] VALUES (7, '1051', '2.0m3以内履带式单斗挖掘机', 3, '台班', 1652.76, 1652.76);
INSERT INTO [资源] VALUES (8, '1272', '300t/h以内稳定土厂拌设备', 3, '台班', 1785.65, 1785.65);
INSERT INTO [资源] VALUES (9, '1998', '小型机具使用费', 3, '元', 1, 1);

INSERT INTO [定额] VALUES (1, '1101001', '人工挖运普通土 第一个20m', '1000 m3', 1, 1, 1, '挖松、装土、运送20m、卸除、空回');
INSERT INTO [定额] VALUES (2, '1102001', '2.0m3以内挖掘机挖装普通土', '1000 m3', 1, 1, 1, '挖土、装车，推土机配合集土');
INSERT INTO [定额] VALUES (3, '2101001', '厂拌水泥稳定碎石 水泥剂量5% 压实厚度15cm', '1000 m2', 1, 1, 1, '装载机上料、配运料、拌和、出料');
INSERT INTO [定额] VALUES (4, '2101002', '厂拌水泥稳定碎石 水泥剂量5% 每增减1cm', '1000 m2', 1, 1, 1, '压实厚度每增减1cm');
INSERT INTO [定额] VALUES (5, '2102001', '摊铺机铺筑水泥稳定碎石基层', '1000 m2', 1, 1, 1, '混合料按厂拌定额计');

INSERT INTO [定额资源] VALUES (1, 1, 181.1);
INSERT INTO [定额资源] VALUES (2, 1, 4.5);
INSERT INTO [定额资源] VALUES (2, 6, 0.41);
INSERT INTO [定额资源] VALUES (2, 7, 1.92);
INSERT INTO [定额资源] VALUES (3, 1, 14.6);
INSERT INTO [定额资源] VALUES (3, 2, 16.42);
INSERT INTO [定额资源] VALUES (3, 3, 21);
INSERT INTO [定额资源] VALUES (3, 4, 218.4);
INSERT INTO [定额资源] VALUES (3, 5, 12.3);
INSERT INTO [定额资源] VALUES (3, 8, 0.45);
INSERT INTO [定额资源] VALUES (4, 1, 0.7);
INSERT INTO [定额资源] VALUES (4, 2, 1.09);
INSERT INTO [定额资源] VALUES (4, 4, 14.56);
INSERT INTO [定额资源] VALUES (4, 8, 0.03);
INSERT INTO [定额资源] VALUES (5, 1, 6.2);
INSERT INTO [定额资源] VALUES (5, 9, 23.5);

INSERT INTO [混合料配比] VALUES (3, 2, 5);
INSERT INTO [混合料配比] VALUES (3, 4, 95);
INSERT INTO [混合料配比] VALUES (4, 2, 5);
INSERT INTO [混合料配比] VALUES (4, 4, 95);
INSERT INTO [混合料定额] VALUES (5, 3, 1);
