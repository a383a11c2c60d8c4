-- LuaManager's main script (its luaMain): run in its own table, self = the LuaManager; LuaManager calls these hooks.
local menu
function awake()
	self:Print()
	print("awake")
end
function start()
	print("start", CS.UIEnum.Panel_Login)
end
function update()
	local m = CS.UIMainButton.Instance
	if m ~= menu then
		menu = m
		if m ~= nil then print("main menu", m.shop.name, CS.UIEnum.Panel_Shop) end
	end
end
function ondestroy()
	print("ondestroy")
end
function luaHotfix()
	print("hotfix")
end
function TcpReciveMsg()
	print("TcpReciveMsg", CS.LuaManager.msgId)
end
