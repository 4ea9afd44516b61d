-- Sample machine prices for the stand-in (run after 003_RoadBudgetDataAccess/Data/Machine.sql):
-- the machines of the sample ration library, fixed costs and machine-part quantities per shift.
INSERT INTO [机械价格] VALUES (6, '1003', '75kW以内履带式推土机', 119.9, 111.5, 42.1, 0, 273.5, 2, 0, 53.99, 0, 0, 0, 0, 0, 0, 362.95);
INSERT INTO [机械价格] VALUES (7, '1051', '2.0m3以内履带式单斗挖掘机', 497.5, 282.1, 106.2, 0, 885.8, 2, 0, 136.44, 0, 0, 0, 0, 0, 0, 766.96);
INSERT INTO [机械价格] VALUES (8, '1272', '300t/h以内稳定土厂拌设备', 652.3, 368.2, 138.4, 52.6, 1211.5, 2, 0, 0, 0, 0, 865, 0, 0, 0, 574.15);
