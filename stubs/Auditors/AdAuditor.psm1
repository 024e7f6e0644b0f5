# Stand-in for the AdAuditor product and its Active Directory (outside code and a sign-in
# service): checks user names and passwords against the directory kept in ad-users.json (or the
# file named by AD_USERS_FILE) and answers with the fields the service reads.

function Get-Directory {
    $file = if ($env:AD_USERS_FILE) { $env:AD_USERS_FILE } else { Join-Path $PSScriptRoot 'ad-users.json' }
    Get-Content -Raw $file | ConvertFrom-Json
}

function Get-AuthenticateAdUser([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    $directory = Get-Directory
    $user = $directory.users | Where-Object { $_.userName -eq $request.userName } | Select-Object -First 1
    $ok = $null -ne $user -and $user.password -ceq $request.password
    @{
        domainName      = $directory.domainName
        userGuid        = if ($ok) { $user.userGuid } else { '' }
        userName        = [string]$request.userName
        isAuthenticated = $ok
        message         = if ($ok) { 'User authenticated' } elseif ($null -eq $user) { 'User not found in ' + $directory.domainName } else { 'The user name or password is incorrect' }
    }
}

function Get-UserGuid([string] $UserName) {
    $directory = Get-Directory
    $user = $directory.users | Where-Object { $_.userName -eq $UserName } | Select-Object -First 1
    if ($null -eq $user) { return '' }
    @{ userId = $user.userGuid; tenantId = $directory.domainName }
}

Export-ModuleMember -Function Get-AuthenticateAdUser, Get-UserGuid
