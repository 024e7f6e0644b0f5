# Stand-in for the GroupMailMigration product and its mail servers (outside code): copies the
# mails of a source group mailbox (kept in mailboxes.json, or the file named by MAIL_SOURCE_FILE)
# into the target group's store, a JSON file in the GroupMailMigrationDBPath of the settings;
# mails already in the target are skipped.

function Copy-GroupMails([string] $InputJson) {
    $info = $InputJson | ConvertFrom-Json
    $file = if ($env:MAIL_SOURCE_FILE) { $env:MAIL_SOURCE_FILE } else { Join-Path $PSScriptRoot 'mailboxes.json' }
    $source = @((Get-Content -Raw $file | ConvertFrom-Json).groups.($info.sourceGroupAddress) | Where-Object { $_ })
    $folder = New-Item -ItemType Directory -Force -Path $info.MailBoxMigrationSettings.GroupMailMigrationDBPath
    $store = Join-Path $folder ($info.targetGroupAddress + '.json')
    $target = @(if (Test-Path $store) { Get-Content -Raw $store | ConvertFrom-Json })
    $new = @($source | Where-Object { $_ -and $target.id -notcontains $_.id })
    ConvertTo-Json -InputObject @($target + $new) -Depth 4 | Set-Content $store
    @{ action = $info.action; source = $info.sourceGroupAddress; target = $info.targetGroupAddress; migrated = $new.Count; skipped = $source.Count - $new.Count } | ConvertTo-Json -Compress
}

Export-ModuleMember -Function Copy-GroupMails
