-- The globals that the functions in function.lua set and the game reads back, defined from the start.
表现分 = 0
增加金币 = 0
总分增益 = 0
转化金币增益 = 0
磁铁时间增益 = 0
彩星增益 = 0
变形时间增益 = 0
冲刺时间增益 = 0
磁铁时间增益最大 = 0
变形时间增益最大 = 0
冲刺时间增益最大 = 0
金币数 = 0
需要钻石 = 0
