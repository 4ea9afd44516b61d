-- Sample fee rates for the stand-in (run after 003_RoadBudgetDataAccess/Data/Ratio.sql): one
-- standard, three rate items, a few rates of some categories and two assessment rows.
INSERT INTO [费率标准] VALUES (1, '部颁标准');
INSERT INTO [费率项目] VALUES (1, '人工土方');
INSERT INTO [费率项目] VALUES (2, '机械土方');
INSERT INTO [费率项目] VALUES (3, '其他路面');

INSERT INTO [费率] VALUES (1, 1, 1, 1, '冬一区I', 0.28, NULL);
INSERT INTO [费率] VALUES (2, 1, 1, 2, '冬一区I', 0.43, NULL);
INSERT INTO [费率] VALUES (3, 1, 1, 3, '冬一区I', 0.16, NULL);
INSERT INTO [费率] VALUES (4, 1, 2, 1, 'I区2个月', 0.11, NULL);
INSERT INTO [费率] VALUES (5, 1, 2, 2, 'I区2个月', 0.11, NULL);
INSERT INTO [费率] VALUES (6, 1, 13, 1, '50公里', 0.17, NULL);
INSERT INTO [费率] VALUES (7, 1, 13, 2, '50公里', 0.4, NULL);
INSERT INTO [费率] VALUES (8, 1, 13, 1, '100公里', 0.25, NULL);
INSERT INTO [费率] VALUES (9, 1, 13, 2, '100公里', 0.5, NULL);
INSERT INTO [费率] VALUES (10, 1, 13, 1, '每增加100', 0.04, NULL);
INSERT INTO [费率] VALUES (11, 1, 14, 1, '基本费用', 3.36, NULL);
INSERT INTO [费率] VALUES (12, 1, 14, 2, '基本费用', 3.26, NULL);
INSERT INTO [费率] VALUES (13, 1, 10, 1, '50公里', 0.3, NULL);
INSERT INTO [费率] VALUES (14, 1, 10, 1, '每增加10', 0.02, NULL);

INSERT INTO [指标费率] VALUES ('河北', '路线工程', '高速公路', '新建', '平原微丘', 1.2, 8.5, 0.8, 12.5, 1.6, 3.2, 0.3, 2.1, 0.5);
INSERT INTO [指标费率] VALUES ('河北', '路线工程', '二级公路', '改建', '山岭重丘', 1.0, 7.9, 0.5, 9.8, 1.2, 2.6, 0.2, 2.4, 0.4);
