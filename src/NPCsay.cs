/*
 * Picks a line of NPC dialogue from the game's current level and publishes it through a shared
 * static string. Each frame, Update raises a private high-water mark to Game.level when the level
 * has grown. It then divides that mark by ten and picks one fixed phrase for the resulting band of
 * ten levels, then writes a debug log entry. The mark never decreases, so the chosen band never
 * moves backwards. Any reader of Say sees the value set by whichever instance ran Update last.
 */
using UnityEngine;

/// <summary>
/// Unity calls Update once per frame while this component is enabled. The level is read only from
/// the static Game.level, and no other component is referenced.
/// </summary>
public class NPCsay : MonoBehaviour {
	/// <summary>
	/// Static, so every NPCsay instance shares this one value, and it keeps its last text even
	/// while no instance is updating. It stays null until the first Update has run.
	/// </summary>
	public static string Say;
	/// <summary>
	/// Highest level seen so far, starting at the default 0. Because it only rises, a level of zero
	/// or below leaves it at 0 and therefore on case 0.
	/// </summary>
	int Saylevel;

	/// <summary>
	/// Say is reassigned every frame even when the level has not changed. So any outside write to
	/// Say is overwritten on the next Update, as long as the band is 200 or less.
	/// </summary>
	void Update () {
		// The comparison is strict, so an equal level does nothing and a lower one is ignored; for
		// example, after reaching level 57 and falling back to 30, Saylevel stays 57.
		if(Game.level > Saylevel)
		{//有新等级
			// Storing the new level means the switch below works from the highest level reached
			// rather than from the live value.
			Saylevel = Game.level;
		}
		// Integer division groups levels into bands of ten: levels 0 to 9 give 0, level 57 gives
		// 5, level 2005 gives 200. There is a case for every quotient from 0 to 200. A quotient
		// above 200 (level 2010 or more) matches none, so Say keeps whatever it held before.
		switch(Saylevel/10)
		{
		// Also taken on the first frames while Game.level is still 0 or below, since Saylevel has
		// not left its default.
		case 0:
			Say = "年轻的勇士啊！";
			break;
		case 1:
			Say = "再坚持一阵啊！";
			break;
		case 2:
			Say = "太弱小了！";
			break;
		case 3:
			Say = "勇士啊！你就这点实力吗";
			break;
		case 4:
			Say = "愚蠢的人类！";
			break;
		case 5:
			Say = "化为尘土吧！哈哈哈！";
			break;
		case 6:
			Say = "再来啊！";
			break;
		case 7:
			Say = "沉睡于此吧！";
			break;
		case 8:
			Say = "放弃吧！弱者！";
			break;
		case 9:
			Say = "没想到你还有点能耐！";
			break;
		
		// From here each block of ten cases covers one hundred levels; case 10 is levels 100 to
		// 109, case 19 is levels 190 to 199.
		case 10:
			Say = "你真是碍眼啊！";
			break;
		case 11:
			Say = "比较出色的蛆虫！";
			break;
		case 12:
			Say = "人类居然这么强！";
			break;
		case 13:
			Say = "依然只是蛆虫啊！";
			break;
		case 14:
			Say = "有点小看你了啊！";
			break;
		case 15:
			Say = "你还能抵挡吗？";
			break;
		case 16:
			Say = "最下等恶魔的级别！";
			break;
		case 17:
			Say = "就是这样！";
			break;
		case 18:
			Say = "以前也有这样一个勇者..";
			break;
		case 19:
			Say = "比黄昏更加昏暗";
			break;
		
		case 20:
			Say = "比鲜血更加鲜红";
			break;
		case 21:
			Say = "被漆黑的火焰吞噬殆尽吧！";
			break;
		case 22:
			Say = "抹杀！！";
			break;
		case 23:
			Say = "摧毁一切！";
			break;
		case 24:
			Say = "恶灵之手！缠绕吧！";
			break;
		case 25:
			Say = "熟悉的招式啊！";
			break;
		case 26:
			Say = "难道这是恶魔之力？！";
			break;
		case 27:
			Say = "啊！啊啊啊啊！！";
			break;
		case 28:
			Say = "黑色的气息？";
			break;
		case 29:
			Say = "你也曾经来过魔界吧";
			break;
		
		case 30:
			Say = "世界是残酷的！";
			break;
		case 31:
			Say = "什么都无法舍弃的话";
			break;
		case 32:
			Say = "感受痛苦吧，体验痛苦吧！";
			break;
		case 33:
			Say = "所谓的弱，就是一种罪！";
			break;
		case 34:
			Say = "我要成为最强的怪物";
			break;
		case 35:
			Say = "比起他们我们的邪恶还是挺可爱的！";
			break;
		case 36:
			Say = "因为垃圾统治着世界才会不断产生垃圾";
			break;
		case 37:
			Say = "红色是英雄的颜色！";
			break;
		case 38:
			Say = "非常遗憾";
			break;
		case 39:
			Say = "瞬间的犹豫可是会丧命的！";
			break;
		
		case 40:
			Say = "悲观着，叹息着！";
			break;
		case 41:
			Say = "只会为不幸哀叹的你，连猪都不如！";
			break;
		case 42:
			Say = "力量底下屈服吧！";
			break;
		case 43:
			Say = "你以为这个世界上只有你一个人与众不同么？";
			break;
		case 44:
			Say = "弱小的人能够保护什么？";
			break;
		case 45:
			Say = "歼灭！歼灭！歼灭！";
			break;
		case 46:
			Say = "战争！！战争！！战争！！";
			break;
		case 47:
			Say = "人们之所以怀有一丝希望……";
			break;
		case 48:
			Say = "是因为他们看不见死亡！";
			break;
		case 49:
			Say = "这世上没有奇迹！";
			break;
		
		case 50:
			Say = "坚韧不屈与死缠滥打只是一线之隔！";
			break;
		case 51:
			Say = "这一剑威力不错啊！";
			break;
		case 52:
			Say = "小子啊！";
			break;
		case 53:
			Say = "再来三百回合啊";
			break;
		case 54:
			Say = "运气，有时也是实力的一种体现！";
			break;
		case 55:
			Say = "所谓规则，自古以来就是身处神的位置的人定下的！";
			break;
		case 56:
			Say = "所有生命！";
			break;
		case 57:
			Say = "无论多卑微，总是坚强的活下去！";
			break;
		case 58:
			Say = "战斗！不然，必死！";
			break;
		case 59:
			Say = "人没有付出就什么也得不到";
			break;
		
		case 60:
			Say = "要想得到什么就必须付出同等的代价！";
			break;
		case 61:
			Say = "为自己而活，为自己而死！";
			break;
		case 62:
			Say = "与其想着怎样华丽的死去,不如想想怎样华丽地活下去吧！";
			break;
		case 63:
			Say = "归入死的永眠！";
			break;
		case 64:
			Say = "你又松懈了！";
			break;
		case 65:
			Say = "一招的错误，你将重来！";
			break;
		case 66:
			Say = "人类总是重复同样的悲剧！";
			break;
		case 67:
			Say = "有些东西，不靠战争是保护不了的！";
			break;
		case 68:
			Say = "恶魔军团出战！";
			break;
		case 69:
			Say = "你的坚持已经得到王的赏识！";
			break;
		
		case 70:
			Say = "弱者为何要战斗！";
			break;
		case 71:
			Say = "我一定会，把你，杀死！";
			break;
		case 72:
			Say = "山崩地裂！！";
			break;
		case 73:
			Say = "竟然要我迎战！";
			break;
		case 74:
			Say = "你也是恶魔吧！";
			break;
		case 75:
			Say = "你的败因就是与我为敌";
			break;
		case 76:
			Say = "不是你太弱了，而是我太强了！";
			break;
		case 77:
			Say = "不管夜晚多么黑暗，黎明总是会到来。";
			break;
		case 78:
			Say = "不要回避心里的恐惧";
			break;
		case 79:
			Say = "等待之人来到约定之地之时";
			break;
		
		case 80:
			Say = "打破沉默的钟声就要敲响！";
			break;
		case 81:
			Say = "能够拼命去做成什么，本身就是一种才能！";
			break;
		case 82:
			Say = "行动迅速。先手必胜是第一宗旨！";
			break;
		case 83:
			Say = "要变强，但是前提要正确。";
			break;
		case 84:
			Say = "我已经看到结局了";
			break;
		case 85:
			Say = "理由是什么都不重要！";
			break;
		case 86:
			Say = "要守护就守护到底！";
			break;
		case 87:
			Say = "要舍弃就别再回头！";
			break;
		case 88:
			Say = "想要化身修罗就必须有舍弃一切的觉悟！";
			break;
		case 89:
			Say = "战斗力只有五的渣滓！";
			break;
		
		case 90:
			Say = "我很不喜欢这一招，因为很难看！";
			break;
		case 91:
			Say = "能够察觉敌人的厉害也是有实力的表现";
			break;
		case 92:
			Say = "真是讽刺，恶人的鲜血反而会让花开的更漂亮";
			break;
		case 93:
			Say = "当时就应该杀了你！";
			break;
		case 94:
			Say = "生活在战斗中的人，只有两条路可选";
			break;
		case 95:
			Say = "不是变强，就是死亡！";
			break;
		case 96:
			Say = "这既不是杀气也不是怒气";
			break;
		case 97:
			Say = "如果能死在无数尸体上，我也死得其所了";
			break;
		case 98:
			Say = "人类有生存的价值吗？！";
			break;
		case 99:
			Say = "渺小的生物啊！竟敢阻挡我！";
			break;
				
		// Case 100 covers levels 1000 to 1009.
		case 100:
			Say = "真是匪夷所思";
			break;
		case 101:
			Say = "啊...我肚子好饿...";
			break;
		case 102:
			Say = "命运吗...?人的邂逅可能是由命运来决定的...";
			break;
		case 103:
			Say = "没有必要把我高贵的名字告诉丧尸";
			break;
		case 104:
			Say = "死并不可怕，最可怕的是这股恨意随着时间烟消云散。";
			break;
		case 105:
			Say = "与生俱来的天赋是任何努力都比不上的";
			break;
		case 106:
			Say = "尽可能预想所有残酷的可能性！";
			break;
		case 107:
			Say = "就是要这样才有意思！";
			break;
		case 108:
			Say = "他们空洞的眼睛仿佛对人诉说着他们内心的怨恨。";
			break;
		case 109:
			Say = "被眼前的胜利所迷惑的人，只会削弱自己的力量啊！";
			break;
				
		case 110:
			Say = "界限什么的由谁决定的？";
			break;
		case 111:
			Say = "如果英雄都逃了，还有谁来战斗！";
			break;
		case 112:
			Say = "有意志消沉的功夫你还是选择继续前进比较好";
			break;
		case 113:
			Say = "所遇到的人之中恐怕你最强！";
			break;
		case 114:
			Say = "人类之所以会去照顾其他生物，是因为他感到空虚";
			break;
		case 115:
			Say = "罪？那是人类们以自己的标准任意决定的！";
			break;
		case 116:
			Say = "这个世界上最接近恶魔的生物应该就是人类了";
			break;
		case 117:
			Say = "生命是短暂的！";
			break;
		case 118:
			Say = "但凡［杀戮］世上没有生物能与人类匹敌";
			break;
		case 119:
			Say = "珍贵的东西往往都是易碎的！";
			break;
				
		case 120:
			Say = "所有结束，都不过是另一种开始";
			break;
		case 121:
			Say = "挡我路者,格杀勿论！";
			break;
		case 122:
			Say = "没人会嘲笑竭尽全力的人！";
			break;
		case 123:
			Say = "堕落吧，然后轮回！";
			break;
		case 124:
			Say = "抱着必死信念去战斗的勇气才会永远流传";
			break;
		case 125:
			Say = "弱者归为尘土是理所当然的";
			break;
		case 126:
			Say = "失败者没有未来！";
			break;
		case 127:
			Say = "人总有一天会死的，但正因为生命是有限的，才能够欢喜和悲伤";
			break;
		case 128:
			Say = "只要灵魂不灭,就不会死！";
			break;
		case 129:
			Say = "现在，从我的视线里消失否则后果自负！";
			break;
				
		case 130:
			Say = "太可惜了没有人旁观这场表演";
			break;
		case 131:
			Say = "吾等皆为贪得无厌之人，俯身可拾之物皆难舍弃";
			break;
		case 132:
			Say = "最深的痛苦，莫过于回忆幸福的时光";
			break;
		case 133:
			Say = "在自称善意的之时，即存恶意！";
			break;
		case 134:
			Say = "看得见的世界和看不见的世界 ";
			break;
		case 135:
			Say = "让我痛苦的事物总是由看不见的世界而来";
			break;
		case 136:
			Say = "把你的颤抖当成兴奋的激颤 ！";
			break;
		case 137:
			Say = "只要抗争下去就能带来奇迹";
			break;
		case 138:
			Say = "所有的事情在变化，都有终结";
			break;
		case 139:
			Say = "每个人都是活在以自己为主角的世界中！";
			break;
				
		case 140:
			Say = "这个世界,是无限的！";
			break;
		case 141:
			Say = "短短的几米距离,难道就那么遥不可及吗？！";
			break;
		case 142:
			Say = "只要这份意志存在，人就可以向前迈步，就可以向前加速。";
			break;
		case 143:
			Say = "你还不明白吗？";
			break;
		case 144:
			Say = "为了获得这无聊的力量，而将真正重要的东西都全部舍弃掉了";
			break;
		case 145:
			Say = "我可是非常任性的！";
			break;
		case 146:
			Say = "一个无法贯彻自己信念的人,无论是生是死,都只能是一场悲剧";
			break;
		case 147:
			Say = "活下去的意志是最强的力量！";
			break;
		case 148:
			Say = "相反的行为，矛盾的思想，还有被撕裂的精神";
			break;
		case 149:
			Say = "失去的在夺回来就好了，不是吗？";
			break;
				
		case 150:
			Say = "刚好一分钟，你做了一场噩梦吗？";
			break;
		case 151:
			Say = "就让我在鲜血之中大笑一场吧！！";
			break;
		case 152:
			Say = "没有人可以抵抗命运的轮回";
			break;
		case 153:
			Say = "天若无能制裁邪恶";
			break;
		case 154:
			Say = "我的强大源于我所背负的沉重！";
			break;
		case 155:
			Say = "葬送........";
			break;
		case 156:
			Say = "只要我尚存一丝气息，你便是我永生难忘的梦";
			break;
		case 157:
			Say = "软弱，即是罪恶！";
			break;
		case 158:
			Say = "绝望是虚假的，但希望亦是如此";
			break;
		case 159:
			Say = "没有光明是不幸的吗、需要光明才是真正的不幸";
			break;
				
		case 160:
			Say = "这世上所有的不公平都是因为当事人能力的不足！";
			break;
		case 161:
			Say = "来到这个世界上，即使是天使都会做坏事！";
			break;
		case 162:
			Say = "为什么美丽的东西总让人联想到的是死亡而非生命？";
			break;
		case 163:
			Say = "如果没有力量的话,只能等待被杀死和掠夺";
			break;
		case 164:
			Say = "要么变强改变一切，要么一直做被伤害的人";
			break;
		case 165:
			Say = "成长的过程其实就是世界观不断崩塌重建的过程";
			break;
		case 166:
			Say = "世界给的什么样的伤痛就怎么样还回去！";
			break;
		case 167:
			Say = "恣意妄为是强者的权利！";
			break;
		case 168:
			Say = "所谓的生存，就是吞噬他人";
			break;
		case 169:
			Say = "1000减7等于多少？";
			break;
				
		case 170:
			Say = "生是死的开始，死是现实的延续！";
			break;
		case 171:
			Say = "所谓的奇迹，要真的发生才有价值";
			break;
		case 172:
			Say = "没有什么是完美的，这个世界并不完美，所以才显得美丽";
			break;
		case 173:
			Say = "没有伴随着伤痛的教训就没有意义！";
			break;
		case 174:
			Say = "给狂妄自负以适当的绝望，这就是真理";
			break;
		case 175:
			Say = "有时候不打上一架，对方是不会明白，自己有多么的认真的！";
			break;
		case 176:
			Say = "这个世界，只需要一把剑就可以去往任何地方";
			break;
		case 177:
			Say = "伤痛，只要还活着就能痊愈，虽然会留下伤痕";
			break;
		case 178:
			Say = "你没有资格见到明天的太阳";
			break;
		case 179:
			Say = "英雄有英雄战斗的舞台";
			break;
				
		case 180:
			Say = "破灭过去才能创造未来";
			break;
		case 181:
			Say = "让我们以互相砍杀来代替拥抱";
			break;
		case 182:
			Say = "所谓的”王“，就是世界即将毁灭，也能给人们带来希望的人";
			break;
		case 183:
			Say = "如果否定命运的话，世界就会失去前进的力量";
			break;
		case 184:
			Say = "而只有毁灭，就像理想乡那样";
			break;
		case 185:
			Say = "神灵 恶魔 勇者 怪物 汝等将如何称呼";
			break;
		case 186:
			Say = "连接遥远的过去与未来,我们为此而存在";
			break;
		case 187:
			Say = "暂停未必能换来转机";
			break;
		case 188:
			Say = "真正重要的东西，总是没有的人比拥有的人清楚";
			break;
		case 189:
			Say = "只要有你想要保护的东西，那就拔剑好了";
			break;
				
		case 190:
			Say = "就这点程度，还不足以折断我的灵魂";
			break;
		case 191:
			Say = "行走世间，全是恶魔";
			break;
		case 192:
			Say = "来拿我的命，如果你能的话！";
			break;
		case 193:
			Say = "所有的相会都是一生只有一次";
			break;
		case 194:
			Say = "因为我不想输，就算下地狱，也要你作伴！";
			break;
		case 195:
			Say = "用耳去听，用心去斩；剑斩肉身 心斩灵魂";
			break;
		case 196:
			Say = "他犹如鬼域中走出来的魔鬼，周身血雾弥漫……";
			break;
		case 197:
			Say = "集结成对抗之力,吾获赐贯穿天际之箭";
			break;
		case 198:
			Say = "所谓强者,就是必须站在所有人的顶端！";
			break;
		case 199:
			Say = "来吧！最后的一场战斗！";
			break;
				
		// Last covered band, levels 2000 to 2009. Once the level passes 2009 no case runs, so Say
		// stays at this phrase. If the level jumped past this band between two frames, Say keeps
		// an earlier phrase instead.
		case 200:
			Say = "全力以赴的决斗！";
			break;
		}
		// Runs every frame. It logs Game.level divided by ten rather than Saylevel, so after a
		// level drop the logged band is lower than the one that chose Say; with level 57 reached
		// and current level 30 it logs "NPCsay3" while Say comes from case 5.
		Debug.Log("NPCsay"+Game.level/10);
	}
}
