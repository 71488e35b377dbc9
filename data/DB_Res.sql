-- Stand-in for the game's DB_Res.bytes (SQLite, read through DbAccessRes): feature unlock levels, pet costs
CREATE TABLE config_function (id INTEGER PRIMARY KEY, desc TEXT, unlockLv INTEGER);
CREATE TABLE config_petMoney (id INTEGER PRIMARY KEY, desc TEXT, value TEXT);
CREATE TABLE config_eat_cost (star INTEGER PRIMARY KEY, star1 INTEGER, star2 INTEGER, star3 INTEGER, star4 INTEGER, star5 INTEGER, star6 INTEGER, star7 INTEGER);

INSERT INTO config_function VALUES
(1,'地下城',5),
(2,'竞技场',6),
(6,'魔能商店',8),
(7,'酒馆',3),
(8,'御神坛',10),
(9,'试炼塔',12),
(10,'神秘商店',15),
(1001,'通关翠绿森林7，领取符文',3),
(1002,'通关碧波湖畔7，领取符文',5),
(1003,'通关赤焰山谷7，领取符文',7),
(2001,'通关翠绿森林3，领取召唤卷',2),
(2002,'通关碧波湖畔3，领取召唤卷',4),
(2003,'通关赤焰山谷3，领取召唤卷',6);
INSERT INTO config_petMoney VALUES
(1,'进化消耗铜币(按星级)','1000,2000,6000,24000,120000,120000');
INSERT INTO config_eat_cost VALUES
(1,50,100,150,200,250,300,350),
(2,100,200,300,400,500,600,700),
(3,150,300,450,600,750,900,1050),
(4,200,400,600,800,1000,1200,1400),
(5,250,500,750,1000,1250,1500,1750),
(6,300,600,900,1200,1500,1800,2100),
(7,350,700,1050,1400,1750,2100,2450);
