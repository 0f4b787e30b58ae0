-- Numbers for settlement, character level-up and revive (read by function.lua when called).
最高等级 = 50            -- CharacterProp.LevelLimit
星星表现分 = 10          -- score for each star picked up; each metre flown scores 1
星星金币 = 1             -- gold for each star picked up
每级总分增益 = 0.01      -- score bonus per level above 1 (0.01 = +1%)
每级转化金币增益 = 0.01  -- gold bonus per level above 1
每级彩星增益 = 0.01      -- colour-star bonus per level above 1
时间增益间隔 = 5         -- magnet, grow and dash times rise every 5 levels
每次时间增益 = 0.5       -- by 0.5 seconds
每级升级金币 = 200       -- gold to go from level n to n+1 is 200 * n
复活钻石基数 = 10        -- diamonds for the first revive of a run; each further one costs 10 more
