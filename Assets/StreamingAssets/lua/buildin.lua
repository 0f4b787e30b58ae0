-- Built into the package: the channel this build is published on (PlayerInfo.ChannelID).
Buildin_ChannelID = 1
