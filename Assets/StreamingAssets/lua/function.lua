-- Functions the game calls by name; each sets globals that the game reads after the call.

-- After a run: score from distance and stars, gold from stars (the character's bonuses are added by the game).
function 游戏结算(distance, stars)
	表现分 = distance + stars * 星星表现分
	增加金币 = stars * 星星金币
end

local function 时间增益(level)
	return math.floor(level / 时间增益间隔) * 每次时间增益
end

-- A character's bonuses at a level; the …最大 values are those at the top level.
function 升级属性(level, modelid)
	总分增益 = (level - 1) * 每级总分增益
	转化金币增益 = (level - 1) * 每级转化金币增益
	彩星增益 = (level - 1) * 每级彩星增益
	磁铁时间增益 = 时间增益(level)
	变形时间增益 = 时间增益(level)
	冲刺时间增益 = 时间增益(level)
	磁铁时间增益最大 = 时间增益(最高等级)
	变形时间增益最大 = 时间增益(最高等级)
	冲刺时间增益最大 = 时间增益(最高等级)
end

-- Gold to raise a character from this level to the next.
function 升级金币(level, modelid)
	金币数 = level * 每级升级金币
end

-- Diamonds for the next revive, after reviveCount revives this run.
function 复活钻石(reviveCount)
	需要钻石 = (reviveCount + 1) * 复活钻石基数
end
