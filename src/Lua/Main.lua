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

-- The C# Main class, kept before the global Main below becomes this script's entry function.
local GameMain = Main

local function Failed(step)
    return function() print("Main.lua " .. step .. " failed") end
end

local function EnterMain()
    print("Main.lua enter MainState")
    GameMain.Instance:EnterMainState()
end

local function HotUpdate()
    print("Main.lua hot update")
    local hot = TelleTix.HotUpdateSystem.Instance
    if hot:Init(EnterMain, Failed("hot update")) then
        hot:StartHotUpdate(nil, nil, function(count, total) print("Main.lua downloaded", count, total) end)
    end
end

-- The release writes the packaged dependency file into the DLC folder: it is read again, so that
-- the hot update compares the server with what the DLC folder holds.
local function Release()
    print("Main.lua release")
    local release = TelleTix.ReleaseFileSystem.Instance
    if release:Init(function() ResourceManager.Instance:Initialize(HotUpdate) end, Failed("release")) then
        release:StarReleaseFileSystem(nil)
    end
end

-- APK check, then release of the packaged bundles, then hot update, then MainState.
function UpdateVersion()
    print("Main.lua UpdateVersion")
    local apk = TelleTix.APKUpdateSystem.Instance
    apk._needDown = function()
        print("Main.lua the app is out of date")
        apk:StartUpdateApk()
    end
    apk:Init(Release, Failed("APK check"))
end

function Main()
    print("Main.lua Main")
end
