function Main()
    print("Lua Main() ran")
end
