-- Stand-in for the game's DB_Skill.bytes (SQLite, read through DbAccessSkill): skills, their events and buffs
CREATE TABLE config_buff (id INTEGER PRIMARY KEY, name TEXT, desc TEXT, iconName TEXT, buffTime INTEGER, buffType INTEGER, effectName TEXT, ingImmuneDebuff INTEGER, ingHpChange REAL, ingHpChangeByAttackerMaxHpRate REAL, ingHpChangeByTargetMaxHpRate REAL, ingSilence INTEGER, ingAtkChange REAL, ingAtkChangeRate REAL, ingDefenseChange REAL, ingDefenseChangeRate REAL, ingAtkSpeedChangeRate REAL, ingMoveSpeedChangeRate REAL, ingDodgeChangeRate REAL, ingHitChangeRate REAL, ingCureChangeRate REAL, ingCritChangeRate REAL, ingCritDamageChangeRate REAL, ingHypnosis INTEGER, ingVertigo INTEGER, ingPetrifaction INTEGER, ingFear INTEGER, ingReflectRate REAL, ingDamageRate REAL, ingFreeze INTEGER, ingCounterattackByHit INTEGER, ingCounterattackByCrit INTEGER, ingImmuneDamage INTEGER, ingAddMaxHpRate INTEGER);
CREATE TABLE config_skill (id INTEGER PRIMARY KEY, name TEXT, desc TEXT, desc3 TEXT, descKeys TEXT, buffStyles TEXT, kind INTEGER, kindEffect INTEGER, element INTEGER, openCondition INTEGER, consumption INTEGER, cd REAL, useTimes INTEGER, targetSide INTEGER, targetCount INTEGER, anims TEXT, effectCaster INTEGER, effectBarrage INTEGER, effectBarrageBlindPoint INTEGER, effectBarrageMoveSpd REAL, effectTaker INTEGER, effectEnv INTEGER, soundCaster TEXT, soundTaker TEXT);
CREATE TABLE config_skill_event (id INTEGER PRIMARY KEY, skillId INTEGER, property INTEGER, kindBuff INTEGER, conditionValid INTEGER, conditionDispose INTEGER, updateType INTEGER, target INTEGER, isRate INTEGER, rateBaseKind INTEGER, rateIsMe INTEGER, addValue INTEGER, rollBack INTEGER, value REAL, valueGrow REAL, leaveValue REAL, timeTotal REAL, timeUpdateValue REAL, enterValue REAL, enterProbabilityRate REAL);

INSERT INTO config_buff VALUES
(1,'眩晕','无法行动','buff_dizz',2,2,'dizzing',0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,1,0,0,0,0,0,0,0,0,0),
(2,'燃烧','每秒损失3%最大体力','buff_burn',3,2,'burning',0,0,0,-0.03,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0),
(3,'攻击提升','攻击力提升20%','buff_atk',5,1,'atk_up',0,0,0,0,0,0,0.2,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0,0);
INSERT INTO config_skill VALUES
(1001,'普通攻击','对前方敌人造成100%攻击力的伤害。','对前方敌人造成100%攻击力的伤害。','','',1,1,0,1,0,0,-1,0,1,'6',0,0,0,0,100003,0,'','Fight/hit_01'),
(1002,'远程攻击','射出弹道，造成100%攻击力的伤害。','射出弹道，造成100%攻击力的伤害。','','',1,1,0,1,0,0,-1,0,1,'6',0,100201,1,20,100003,0,'Fight/shoot_01','Fight/hit_01'),
(2101,'水流冲击','对单个敌人造成180%攻击力的水属性伤害。','对单个敌人造成180%攻击力的水属性伤害。','','',2,1,1,1,2,8,-1,0,1,'11',100202,0,0,0,100052,0,'Fight/skill_water','Fight/hit_02'),
(2201,'烈焰爆发','对全体敌人造成80%攻击力的火属性伤害，有几率燃烧。','对全体敌人造成80%攻击力的火属性伤害，有几率燃烧。','燃烧','2',2,1,2,1,3,10,-1,0,0,'12',100202,0,0,0,100054,100040,'Fight/skill_fire','Fight/hit_02'),
(2301,'疾风斩','对单个敌人造成200%攻击力的风属性伤害。','对单个敌人造成200%攻击力的风属性伤害。','','',2,1,3,1,2,8,-1,0,1,'11',100202,0,0,0,100056,0,'Fight/skill_wind','Fight/hit_02'),
(2401,'圣光治愈','恢复全体队友15%最大体力。','恢复全体队友15%最大体力。','治疗','1',2,2,4,1,2,10,-1,1,0,'12',100202,0,0,0,100045,0,'Fight/skill_light','Fight/cure'),
(2501,'暗影吞噬','对单个敌人造成200%攻击力的暗属性伤害。','对单个敌人造成200%攻击力的暗属性伤害。','','',2,1,5,1,3,10,-1,0,1,'11',100202,0,0,0,100060,0,'Fight/skill_dark','Fight/hit_02'),
(3001,'坚韧之躯','防御力提升10%。','防御力提升10%。','','',3,3,0,3,0,0,-1,2,1,'',0,0,0,0,100048,0,'',''),
(3002,'觉醒之力','觉醒后攻击力提升20%。','觉醒后攻击力提升20%。','','',3,3,0,99,0,0,-1,2,1,'',0,0,0,0,100047,0,'',''),
(4001,'攻击领袖','作为队长时，全体队友攻击力+10%。','作为队长时，全体队友攻击力+10%。','','',4,3,0,3,0,0,-1,1,0,'',0,0,0,0,0,0,'',''),
(4002,'守护领袖','作为队长时，全体队友防御力+10%。','作为队长时，全体队友防御力+10%。','','',4,3,0,3,0,0,-1,1,0,'',0,0,0,0,0,0,'',''),
(5001,'重击','对单个敌人造成150%攻击力的伤害，有几率眩晕。','对单个敌人造成150%攻击力的伤害，有几率眩晕。','眩晕','3',2,1,0,1,2,12,-1,0,1,'11',0,0,0,0,100044,0,'Fight/skill_heavy','Fight/hit_02');
INSERT INTO config_skill_event VALUES
(1,1001,1,0,0,0,0,0,1,39,1,0,0,100,0,0,0,0,0,0),
(2,1002,1,0,0,0,0,0,1,39,1,0,0,100,0,0,0,0,0,0),
(3,2101,1,0,0,0,0,0,1,39,1,0,0,180,10,0,0,0,0,0),
(4,2201,1,0,0,0,0,0,1,39,1,0,0,80,5,0,0,0,0,0),
(5,2201,36,2,11,0,2,0,0,0,0,0,1,3,0,0,6,1,0,50),
(6,2301,1,0,0,0,0,0,1,39,1,0,0,200,10,0,0,0,0,0),
(7,2401,1,0,0,0,0,0,1,1,0,1,0,15,1,0,0,0,0,0),
(8,2501,1,0,0,0,0,0,1,39,1,0,0,200,10,0,0,0,0,0),
(9,3001,3,1,1,0,0,1,1,3,0,1,1,10,0,0,-1,0,0,0),
(10,3002,2,1,1,0,0,1,1,2,0,1,1,20,0,0,-1,0,0,0),
(11,4001,2,1,1,0,0,2,1,2,0,1,1,10,0,0,-1,0,0,0),
(12,4002,3,1,1,0,0,2,1,3,0,1,1,10,0,0,-1,0,0,0),
(13,5001,1,0,0,0,0,0,1,39,1,0,0,150,0,0,0,0,0,0),
(14,5001,22,2,11,0,0,0,0,0,0,0,1,1,0,0,2,0,0,30);
