-- Entry script: C# runs this file, then calls UpdateVersion at start-up and Main once the game
-- state is entered.

-- The tables that C# managers call through Util.CallMethod: each function keeps and prints what it
-- was given.
local function Recorder(name, functions)
    local t = { calls = {} }
    for _, func in ipairs(functions) do
        t[func] = function(...)
            table.insert(t.calls, { name = func, args = table.pack(...) })
            print(name .. "." .. func, ...)
        end
    end
    _G[name] = t
end

Recorder("TcpNetwork", { "OnConnect", "OnReConnect", "OnDisconnect", "OnConnectError", "OnConnectTimeOut", "OnRequireError", "DispatchMsg" })
Recorder("HttpNetwork", { "DispatchMsg" })
Recorder("VoiceManager", { "OnJoinRoom" })
Recorder("WXSDKManager", { "LoginCallBack", "ShareBack" })

function UpdateVersion()
    print("Main.lua UpdateVersion")
end

function Main()
    print("Main.lua Main")
end
