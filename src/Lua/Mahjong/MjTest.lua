-- The mahjong debug panel's functions: each call is kept with its arguments and printed.
MjTest = { calls = {} }

for _, name in ipairs({ "StartTest", "SetPlayer", "TmpReset", "SetBanker", "FaPai", "MoPai", "DaPai", "LiangPai" }) do
    _G[name] = function(...)
        table.insert(MjTest.calls, { name = name, args = table.pack(...) })
        print("MjTest." .. name, ...)
    end
end
